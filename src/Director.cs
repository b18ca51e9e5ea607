/*
 * Base class for scene animation directors, found through a cached static lookup. Awake passes the
 * saved "AnimationStage" value to the subclass's SetDelegateIndex, then fills both flag lists with
 * animNum true entries. PlayCurrentAnimation and SkipCurrentAnimation each invoke their delegate
 * at most once per index, and each has its own flag.
 */
using System.Collections.Generic;
using UnityEngine;
public abstract class Director : MonoBehaviour
{
    private static Director mDirector;
    protected delegate void Animation(); //演出的delegate類型
    public delegate void SkipAnimation(); //跳過演出的delegate類型
    protected Animation currentAnimation;
    public SkipAnimation skipCurrentAnimation;

    protected int currentIndex; //目前場景
    [SerializeField]
    protected int animNum; //動畫數量
    protected List<bool> isFirstPlayAnimation = new List<bool>(); //是否首次播放動畫list
    protected List<bool> isFirstSkipAnimation = new List<bool>(); //是否首次跳過動畫list
    /// <summary>
    /// Caches the first Director found in the scene; logs and returns null when none exists.
    /// </summary>
    public static Director getInstance()
    {
        if (mDirector == null)
        {
            mDirector = FindObjectOfType<Director>();
            if (mDirector == null)
            {
                Debug.LogError("Director do not exist!!!");
                return null;
            }
        }
        return mDirector;
    }
    void Awake()
    {
        // Runs before the lists are filled, so an override must not read isFirstPlayAnimation or
        // isFirstSkipAnimation here.
        SetDelegateIndex(PlayerPrefs.GetInt("AnimationStage"));
        for (int i = 0; i < animNum; i++)
        {
            isFirstPlayAnimation.Add(true);
        }
        for (int i = 0; i < animNum; i++)
        {
            isFirstSkipAnimation.Add(true);
        }
    }


    public void PlayCurrentAnimation()
    {
        // currentIndex must lie in 0..animNum-1. Skipping does not clear the play flag, so a
        // skipped index can still be played once.
        if (isFirstPlayAnimation[currentIndex])
        {
            isFirstPlayAnimation[currentIndex] = false;
            currentAnimation();
        }
    }

    public void SkipCurrentAnimation()
    {
        if (isFirstSkipAnimation[currentIndex])
        {
            isFirstSkipAnimation[currentIndex] = false;
            skipCurrentAnimation();
        }
    }

    protected abstract void SetDelegateIndex(int i);
}
