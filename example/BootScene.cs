/*
 * Builds the boot scene by hand and then runs it. Make creates each object with its components,
 * and Host.Set fills private fields by name, as a scene file would. Build wires up the handwriting
 * controller, player, camera, UI manager and game manager, then turns on auto-loading of level 1.
 * Main runs 30 frames of 0.1 seconds each and prints the active scene index and the black cover's
 * alpha.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does Unity's part for the boot scene: builds its objects as the scene file would hold them, then
/// runs frames.
/// </summary>
public static class BootScene
{
    /// <summary>A new scene object holding T and the other components.</summary>
    public static T Make<T>(string name, params Type[] others) where T : Component
        => new GameObject(name, others.Prepend(typeof(T)).ToArray()).GetComponent<T>();

    public static GameManager Build()
    {
        // The count is set by hand because no build settings exist here.
        SceneManager.sceneCountInBuildSettings = 4;

        var handwriting = Make<HandwritingContorler>("Handwriting");
        // Host.Prefab takes the line out of the scene list, so FindObjectOfType and the frame loop
        // skip it, and it serves only as a template to clone.
        handwriting.gameObjLine = Host.Prefab(new GameObject("Drawing Line", typeof(DrawingLine), typeof(LineRenderer)));
        handwriting.drawingTime = 5f;
        handwriting.similarRate1 = 0.8f;
        handwriting.similarRate2 = 0.8f;

        Make<PlayerController>("Player", typeof(Animator), typeof(SpriteRenderer));
        Make<CameraController>("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        var ui = Make<UIManager>("UI Manager");
        Host.Set(ui, "blackCover", Make<CanvasGroup>("Black Cover", typeof(RectTransform)));

        var gameManager = Make<GameManager>("Game Manager");
        Host.Set(gameManager, "HWController", handwriting);
        Host.Set(gameManager, "uiTouchMask", new GameObject("UI Touch Mask"));
        Host.Set(gameManager, "playerAnimController", new RuntimeAnimatorController { name = "Player" });
        Host.Set(gameManager, "playerAnimControllerInWater", new RuntimeAnimatorController { name = "Player In Water" });
        Host.Set(gameManager, "joystickController", Make<VirtualJoystick>("Virtual Joystick"));
        Host.Set(gameManager, "castAreaController", Make<CastSpellsArea_Controller>("Cast Spells Area"));
        gameManager.isAutoLoad = true;
        gameManager.autoLoadLevel = 1;
        return gameManager;
    }

    static void Main()
    {
        Build();
        Host.Frame(0.1f, 30);
        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().buildIndex);
        Console.WriteLine("Black cover alpha: " + UnityEngine.Object.FindObjectOfType<CanvasGroup>().alpha);
    }
}
