/*
 * Checks StageDirector with stage 1 saved and animNum 2. The first PlayCurrentAnimation plays
 * Stage1 and a second leaves the animator alone. The first SkipCurrentAnimation jumps Stage1 to
 * normalized time 1, and a repeat does nothing.
 */
using UnityEngine;
using Xunit;

public class DirectorTests : SceneTest
{
    [Fact]
    public void TheSavedStagePlaysOnceAndSkipsOnce()
    {
        PlayerPrefs.SetInt("AnimationStage", 1);
        Animator animator = Make<Animator>("Director", typeof(StageDirector));
        Host.Set(animator.GetComponent<StageDirector>(), "animNum", 2);
        Host.Frame(0.1f);
        Director director = Director.getInstance();

        director.PlayCurrentAnimation();
        Assert.Equal("Stage1", animator.state);
        animator.Play("Idle");
        director.PlayCurrentAnimation();
        Assert.Equal("Idle", animator.state);

        director.SkipCurrentAnimation();
        Assert.Equal("Stage1", animator.state);
        Assert.Equal(1f, animator.normalizedTime);
        animator.Play("Idle");
        director.SkipCurrentAnimation();
        Assert.Equal("Idle", animator.state);
    }
}
