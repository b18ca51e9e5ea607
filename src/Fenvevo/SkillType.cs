namespace Fenvevo
{
    /// <summary>
    /// The skill a matched glyph casts; nothing when no key matches.
    /// </summary>
    public enum SkillType
    {
        nothing,
        lightning,
        fire,
        ice
    }
}
