/*
 * Each test builds a few scene components with Make, sets their fields directly or through
 * Host.Set, advances time with Host.Frame and then reads a position, scale, material, animator
 * value or counter. SendMessage reaches a handler only by its exact method name, so the KillSelf
 * and Killself spellings are kept as each component declares them. The waited flag and
 * WaitThenMark serve only the last test.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
    [Fact]
    public void SmoothTargetClosesPartOfTheGapOutsideTheRadiusAndRestsInside()
    {
        var target = new GameObject("Target");
        target.transform.position = new Vector3(8, 4, 5);
        SmoothTarget follower = Make<SmoothTarget>("Follower");
        follower.transform.position = new Vector3(0, 0, 5);
        follower.followTarget = target.transform;
        follower.radius = 1;
        follower.smooth = 2;

        // One 0.125 s frame with smooth 2 closes a quarter of the gap: (8, 4) times 0.25 gives (2,
        // 1), and z stays 5 because both objects sit at z 5.
        Host.Frame(0.125f);
        Assert.Equal(new Vector3(2, 1, 5), follower.transform.position);

        // The new target is 0.5 from the follower, inside radius 1, so the next frame must leave
        // the follower where it is.
        target.transform.position = new Vector3(2.5f, 1, 5);
        Host.Frame(0.125f);
        Assert.Equal(new Vector3(2, 1, 5), follower.transform.position);
    }

    [Fact]
    public void ParticleFollowTracksItsTargetAndTogglesTheParticle()
    {
        var target = new GameObject("Player");
        var particle = new GameObject("Particle");
        ParticleFollow follow = Make<ParticleFollow>("Follow");
        follow.target = target;
        follow.particle = particle;

        target.transform.position = new Vector3(1, 2, 3);
        Host.Frame(0.1f);
        // Moving the target between frames shows that the follower takes the latest position, not
        // the first one.
        target.transform.position = new Vector3(4, 5, 6);
        Host.Frame(0.1f);
        Assert.Equal(new Vector3(4, 5, 6), follow.transform.position);

        follow.Stop();
        Assert.False(particle.activeSelf);
        follow.Play();
        Assert.True(particle.activeSelf);
    }

    [Fact]
    public void FilpCharacterFlipsTheChildSpriteForLeftOnly()
    {
        FilpCharacter character = Make<FilpCharacter>("Character");
        SpriteRenderer sprite = Make<SpriteRenderer>("Sprite");
        sprite.transform.parent = character.transform;
        Host.Frame(0.1f);

        character.Filp(Fenvevo.Face.left);
        Assert.True(sprite.flipX);
        character.Filp(Fenvevo.Face.right);
        Assert.False(sprite.flipX);
    }

    [Fact]
    public void FilpSpriteMirrorsEachAxisWhoseReferenceScaleChanged()
    {
        var reference = new GameObject("Body");
        FilpSprite mirror = Make<FilpSprite>("Shadow");
        mirror.transform.localScale = new Vector3(2, 3, 1);
        Host.Set(mirror, "relativeToWhitchObj", reference.transform);
        Host.Frame(0.1f);

        // The reference starts at Unity's default scale (1, 1, 1), so this change flips only x and
        // the mirror's x goes from 2 to -2.
        reference.transform.localScale = new Vector3(-1, 1, 1);
        Host.Frame(0.1f);
        Assert.Equal(new Vector3(-2, 3, 1), mirror.transform.localScale);

        // Both x (from -1 to 1) and z (from 1 to 0.5) changed, so both mirror axes flip: x from -2
        // to 2 and z from 1 to -1, even though the reference z stays positive.
        reference.transform.localScale = new Vector3(1, 1, 0.5f);
        Host.Frame(0.1f);
        Assert.Equal(new Vector3(2, 3, -1), mirror.transform.localScale);
    }

    [Fact]
    public void SpriteTwinklingShowsWhiteForTwinklingTimeThenItsBaseMaterial()
    {
        SpriteRenderer unlit = Make<SpriteRenderer>("Enemy", typeof(SpriteTwinkling));
        SpriteRenderer lit = Make<SpriteRenderer>("Lit Enemy", typeof(SpriteTwinkling));
        Host.Set(lit.GetComponent<SpriteTwinkling>(), "isReceiveLight", true);
        Host.Frame(0.05f);
        Assert.Equal("Materials/2DSprite", unlit.material.name);
        Assert.Equal("Materials/2DDiffuse", lit.material.name);

        // StartTwinkling sets white at once; white holds through one 0.05 s frame and gives way to
        // the base material after the second.
        unlit.GetComponent<SpriteTwinkling>().StartTwinkling();
        Assert.Equal("Materials/2DWhite", unlit.material.name);
        Host.Frame(0.05f);
        Assert.Equal("Materials/2DWhite", unlit.material.name);
        Host.Frame(0.05f);
        Assert.Equal("Materials/2DSprite", unlit.material.name);
    }

    [Fact]
    public void HitEffectTiltsAtStartAndKillSelfByNameDestroysIt()
    {
        HitEffect hit = Make<HitEffect>("Hit");
        Host.Frame(0.1f);
        Assert.Equal(0f, hit.transform.rotation.eulerAngles.x);
        Assert.InRange(hit.transform.rotation.eulerAngles.z, float.Epsilon, 90f);

        hit.gameObject.SendMessage("KillSelf");
        // Destruction only shows after a frame, and the == null check relies on Unity's overloaded
        // equality for destroyed objects.
        Host.Frame(0.1f);
        Assert.True(hit == null);
    }

    [Fact]
    public void RandShowStartsARandomShowAndKillselfByNameDestroysIt()
    {
        Animator animator = Make<Animator>("Show", typeof(RandShow));
        animator.GetComponent<RandShow>().count = 3;
        Host.Frame(0.1f);
        Assert.InRange(animator.integers["Rand"], 0, 2);
        Assert.Equal("Start", animator.trigger);

        animator.gameObject.SendMessage("Killself");
        Host.Frame(0.1f);
        Assert.True(animator == null);
    }

    [Fact]
    public void ScanGraphsScansAtStartThenEveryGraphsUpdateSeconds()
    {
        AstarPath astar = Make<AstarPath>("A*");
        Make<ScanGraphs>("Scanner").graphsUpdate = 1f;

        // Start scans once, then four more 0.25 s frames, one full graphsUpdate second, pass
        // before the second scan, and four more bring the third.
        Host.Frame(0.25f);
        Assert.Equal(1, astar.scans);
        Host.Frame(0.25f, 3);
        Assert.Equal(1, astar.scans);
        Host.Frame(0.25f);
        Assert.Equal(2, astar.scans);
        Host.Frame(0.25f, 4);
        Assert.Equal(3, astar.scans);
    }

    bool waited;

    IEnumerator WaitThenMark(float time)
    {
        yield return Fenvevo.CoroutineUtil.WaitForRealSeconds(time);
        waited = true;
    }

    [Fact]
    public void WaitForRealSecondsEndsOnceTheTimeHasPassed()
    {
        // StartCoroutine needs a component to run on. After three 0.25 s frames (0.75 s) the 1 s
        // wait is still running, and the fourth frame ends it.
        Make<LevelManager>("Level").StartCoroutine(WaitThenMark(1f));
        Host.Frame(0.25f, 3);
        Assert.False(waited);
        Host.Frame(0.25f);
        Assert.True(waited);
    }
}
