using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private static PlayerController mPlayerController;

    public Animator animator
    {
        get { return GetComponent<Animator>(); }
    }

    /// <summary>
    /// Returns the cached instance or the first one found; logs an error and returns null when none
    /// exists.
    /// </summary>
    public static PlayerController getInstance()
    {
        if (mPlayerController == null)
        {
            mPlayerController = FindObjectOfType<PlayerController>();
            if (mPlayerController == null)
            {
                Debug.LogError("Player Controller do not exist ! ! !");
                return null;
            }
        }
        return mPlayerController;
    }

    /// <summary>
    /// Plays the cast through the animator trigger named after the skill.
    /// </summary>
    public void SpellUltraSkill(Fenvevo.SkillType type)
    {
        animator.SetTrigger(type.ToString());
    }

    /// <summary>
    /// Returns the animator to its default state before a scene loads.
    /// </summary>
    public void InitializeAll()
    {
        animator.Rebind();
    }
}
