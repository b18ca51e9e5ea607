/*
 * Drives scene loading through the GameManager that BootScene.Build returns. A load fades the
 * cover in at 0.125 per 0.125 s frame. While the cover is fully opaque it clears the player
 * trigger, the water flag, the camera position and the joystick tween, then switches the scene and
 * fades the cover out again. A request made while a load is running is dropped. CoverAlpha reads
 * the cover's CanvasGroup, and ActiveScene reads the build index.
 */
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Runs through the boot scene as the example builds it.</summary>
public class SceneFlowTests : SceneTest
{
    readonly GameManager gameManager;
    readonly Animator playerAnimator;

    public SceneFlowTests()
    {
        gameManager = BootScene.Build();
        playerAnimator = PlayerController.getInstance().animator;
    }

    static float CoverAlpha => UnityEngine.Object.FindObjectOfType<CanvasGroup>().alpha;
    static int ActiveScene => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void AutoLoadKeepsTheRootObjectsAndLoadsItsLevelUnderACoverThatFadesOut()
    {
        Host.Frame(0.125f);
        Assert.Equal(1, ActiveScene);
        // The boot scene loads level 1 by itself. One 0.125 s frame has taken the cover to 0.875,
        // and seven more bring it to 0.
        Assert.Equal(0.875f, CoverAlpha);
        Assert.True(PlayerController.getInstance() != null);
        Assert.True(UnityEngine.Object.FindObjectOfType<VirtualJoystick>() != null);

        Host.Frame(0.125f, 7);
        Assert.Equal(0f, CoverAlpha);
    }

    [Fact]
    public void ALoadFadesToBlackAndResetsPlayerCameraUiAndTweensBeforeTheSceneShows()
    {
        Host.Frame(0.125f, 8);
        var sceneObject = new GameObject("Scene 1 Object");
        Transform joystick = UnityEngine.Object.FindObjectOfType<VirtualJoystick>().transform;
        joystick.DOMove(new Vector3(100, 0, 0), 100f);
        // Each of these is state the load must undo: a running tween, a skill trigger on the
        // player animator, a moved camera and the water flag.
        PlayerController.getInstance().SpellUltraSkill(Fenvevo.SkillType.fire);
        CameraController.getInstance().MoveTo(new Vector3(9, 9, 0));
        gameManager.isPlayerInWaterArea = true;

        gameManager.ChangeNextScene();
        Host.Frame(0.125f, 4);
        // Four frames in, the cover is half opaque, so the fade to black takes 1 s.
        Assert.Equal(0.5f, CoverAlpha);
        // The loop waits, at most 20 frames, for the trigger to clear. At that point scene 1 is
        // still active under a fully opaque cover, which shows the resets come before the switch.
        for (int i = 0; i < 20 && playerAnimator.trigger != null; i++)
            Host.Frame(0.125f);

        Assert.Null(playerAnimator.trigger);
        Assert.Equal(1, ActiveScene);
        Assert.Equal(1f, CoverAlpha);
        Assert.False(gameManager.isPlayerInWaterArea);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        Vector3 joystickAtReset = joystick.position;

        // The next frame switches to scene 2, which destroys the object made in scene 1. The
        // joystick staying at joystickAtReset through the fade-out shows its tween was stopped.
        Host.Frame(0.125f);
        Assert.Equal(2, ActiveScene);
        Assert.True(sceneObject == null);
        Host.Frame(0.125f, 9);
        Assert.Equal(0f, CoverAlpha);
        Assert.Equal(joystickAtReset, joystick.position);
    }

    [Fact]
    public void ChangeNextSceneWrapsPastTheLastSceneToOneAndClearsTheStages()
    {
        Host.Frame(0.125f);
        gameManager.LoadSpecificScene(3);
        Host.Frame(0.125f, 30);
        Assert.Equal(3, ActiveScene);
        // Both stages are set to 2 so the wrap from scene 3 back to 1 must clear them. The -1
        // default below tells a cleared 0 from a missing key.
        PlayerPrefs.SetInt("StartPointStage", 2);
        PlayerPrefs.SetInt("AnimationStage", 2);

        gameManager.ChangeNextScene();
        Host.Frame(0.125f, 30);
        Assert.Equal(1, ActiveScene);
        Assert.Equal(0, PlayerPrefs.GetInt("StartPointStage", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("AnimationStage", -1));
    }

    [Fact]
    public void GameOverReloadsTheCurrentSceneAndARequestDuringALoadIsIgnored()
    {
        Host.Frame(0.125f, 8);
        var sceneObject = new GameObject("Scene 1 Object");
        gameManager.GameOver();
        Host.Frame(0.125f, 30);
        Assert.Equal(1, ActiveScene);
        // The destroyed object shows that scene 1 was loaded again rather than kept.
        Assert.True(sceneObject == null);

        gameManager.LoadSpecificScene(2);
        Host.Frame(0.125f, 4);
        // This request arrives four frames into the load of scene 2, while the cover is still
        // fading in, so it is ignored and scene 2 ends up active.
        gameManager.LoadSpecificScene(3);
        Host.Frame(0.125f, 60);
        Assert.Equal(2, ActiveScene);
    }

    [Fact]
    public void TheTouchMaskIsActiveExactlyWhileDrawing()
    {
        // Single requires exactly one object with this name and throws on none or several.
        GameObject mask = UnityEngine.Object.FindObjectsOfType<GameObject>().Single(g => g.name == "UI Touch Mask");
        var handwriting = UnityEngine.Object.FindObjectOfType<HandwritingContorler>();
        Host.Frame(0.25f);
        Assert.False(mask.activeSelf);

        handwriting.start_drawing();
        Host.Frame(0.25f);
        Assert.True(mask.activeSelf);
        // After 20 more 0.25 s frames (5 s), drawing has stopped by itself and the mask is off
        // again.
        Host.Frame(0.25f, 20);
        Assert.False(handwriting.startDrawing);
        Assert.False(mask.activeSelf);
    }

    [Fact]
    public void TheWaterAreaSwapsThePlayerAnimatorControllerOrLogsWhereItIsNotSet()
    {
        gameManager.isPlayerInWaterArea = true;
        Assert.Equal("Player In Water", playerAnimator.runtimeAnimatorController.name);
        Assert.True(gameManager.isPlayerInWaterArea);
        gameManager.isPlayerInWaterArea = false;
        Assert.Equal("Player", playerAnimator.runtimeAnimatorController.name);
        Assert.False(gameManager.isPlayerInWaterArea);

        Host.Set(gameManager, "playerAnimControllerInWater", null);
        // Console.Error is swapped for a StringWriter to capture the setter's error. The finally
        // block puts the old writer back even if the setter throws, so later output does not land
        // in this buffer.
        TextWriter console = System.Console.Error;
        var errors = new StringWriter();
        System.Console.SetError(errors);
        try
        {
            gameManager.isPlayerInWaterArea = true;
        }
        finally
        {
            System.Console.SetError(console);
        }
        Assert.Contains("playerAnimControllerInWater is null", errors.ToString());
        // With the water controller unset, the player keeps its normal controller.
        Assert.Equal("Player", playerAnimator.runtimeAnimatorController.name);
    }

    [Fact]
    public void PlayerStartPointMovesThePlayerAndSnapsTheCameraKeepingItsZ()
    {
        gameManager.playerStartPoint = new Vector3(3, 4, 0);
        Assert.Equal(new Vector3(3, 4, 0), PlayerController.getInstance().transform.position);
        // The camera takes the start point's x and y but keeps its z of -10.
        Assert.Equal(new Vector3(3, 4, -10), Camera.main.transform.position);
    }

    [Fact]
    public void TheEndingRollsTheReelThenLoadsTheNextScene()
    {
        Host.Frame(0.125f, 8);
        PlayerPrefs.SetInt("Level", 4);
        ReelController reel = Make<ReelController>("Reel", typeof(RectTransform));
        var reelRect = (RectTransform)reel.transform;
        reelRect.position = new Vector3(-20, 0, 0);
        reelRect.sizeDelta = new Vector2(176, 720);
        Animator rightRoller = Make<Animator>("Right Roller"), leftRoller = Make<Animator>("Left Roller");
        Scrollbar scrollbar = Make<Scrollbar>("Scrollbar");
        Host.Set(reel, "rectTransform", reelRect);
        Host.Set(reel, "rightReelAnimator", rightRoller);
        Host.Set(reel, "leftReelAnimator", leftRoller);
        Host.Set(reel, "mScrollbar", scrollbar);
        Host.Set(reel, "openCloseTime", 0.5f);
        reel.scrollTotalTime = 1f;
        EndingController ending = Make<EndingController>("Ending");
        Host.Set(ending, "reel", reel);
        Host.Set(ending, "enterRect", Make<RectTransform>("Enter"));
        RectTransform exit = Make<RectTransform>("Exit");
        exit.position = new Vector3(20, 0, 0);
        Host.Set(ending, "exitRect", exit);

        // After one frame, Level is already 0 and the reel has not moved yet.
        Host.Frame(0.125f);
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        Assert.Equal(new Vector3(-20, 0, 0), reelRect.position);

        // After 38 more frames, the reel has reached the origin and widened to 1280 by 720, both
        // rollers are scrolling and the scrollbar reads 0.75.
        Host.Frame(0.125f, 38);
        Assert.Equal(Vector3.zero, reelRect.position);
        Assert.Equal(new Vector2(1280, 720), reelRect.sizeDelta);
        Assert.Equal("Reel_Scroll", rightRoller.state);
        Assert.Equal("Reel_Scroll", leftRoller.state);
        Assert.Equal(0.75f, scrollbar.value);

        // Twelve frames (1.5 s) later, the scroll has run down to 0, the rollers read Nothing and
        // the reel is back to 176 wide.
        Host.Frame(0.125f, 12);
        Assert.Equal(0f, scrollbar.value);
        Assert.Equal("Nothing", rightRoller.state);
        Assert.Equal("Nothing", leftRoller.state);
        Assert.Equal(new Vector2(176, 720), reelRect.sizeDelta);

        // The reel reaches the exit rect while scene 1 is still active, so the next scene loads
        // only afterwards.
        Host.Frame(0.125f, 14);
        Assert.Equal(exit.position, reelRect.position);
        Assert.Equal(1, ActiveScene);
        Host.Frame(0.125f, 16);
        Assert.Equal(2, ActiveScene);
    }
}
