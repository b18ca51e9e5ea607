namespace Fenvevo
{
    /// <summary>
    /// The side a character faces.
    /// </summary>
    public enum Face
    {
        left,
        right
    }
}
