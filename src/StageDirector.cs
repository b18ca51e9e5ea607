using UnityEngine;

/// <summary>
/// Stage i plays the state "Stage" + i on this object's Animator; skipping jumps to that state's end.
/// </summary>
public class StageDirector : Director
{
    protected override void SetDelegateIndex(int i)
    {
        currentIndex = i;
        currentAnimation = () => GetComponent<Animator>().Play("Stage" + i);
        skipCurrentAnimation = () => GetComponent<Animator>().Play("Stage" + i, 0, 1f);
    }
}
