/*
 * Persistent singleton that runs scene changes. Start keeps every root object across loads and can
 * jump straight to autoLoadLevel. Each change goes through LoadLevel: fade, wait, load with
 * activation held back, reset the player, camera, UI and tweens, then activate and fade back.
 * Update shows the UI touch mask while handwriting is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class GameManager : MonoBehaviour
{
    private static GameManager mGameManager;
    [SerializeField]
    private CastSpellsArea_Controller castAreaController;
    [SerializeField]
    private VirtualJoystick joystickController;
    [SerializeField]
    private HandwritingContorler HWController;
    [SerializeField]
    private GameObject uiTouchMask;
    [SerializeField]
    private RuntimeAnimatorController playerAnimController;
    [SerializeField]
    private RuntimeAnimatorController playerAnimControllerInWater;
    private bool mIsPlayerInWaterArea;
    [SerializeField]
    private int totalSceneNum = 0;
    private int currentLevelindex = 0;
    /// <summary>
    /// Write-only: moves the player and sends the camera to the same point.
    /// </summary>
    public Vector3 playerStartPoint
    {
        set
        {
			PlayerController.getInstance().transform.position = value;
			CameraController.getInstance().MoveTo(value);
        }
    }
    public bool isAutoLoad;
    public int autoLoadLevel;
    private bool isLoadingScene = false;
    /// <summary>
    /// Caches the first GameManager found; logs and returns null if none exists.
    /// </summary>
    public static GameManager getInstance()
    {
        if (mGameManager == null)
        {
            mGameManager = FindObjectOfType<GameManager>();
            if (mGameManager == null)
            {
                Debug.LogError("Game Manager do not exist ! ! !");
                return null;
            }
        }
        return mGameManager;
    }
    void Start()
    {
        totalSceneNum = SceneManager.sceneCountInBuildSettings;
        foreach(GameObject g in FindObjectsOfType<GameObject>())
        {
            if (g.transform.parent == null)
                DontDestroyOnLoad(g);
        }
        // Set even when isAutoLoad is false, so ChangeNextScene counts on from autoLoadLevel.
        currentLevelindex = autoLoadLevel;
        if (isAutoLoad)
        {
            SceneManager.LoadScene(autoLoadLevel);
            UIManager.getInstance().FadeBlack(true, 0f);
            UIManager.getInstance().FadeBlack(false, 1f);
        }
    }
    void Update()
    {
        if(HWController.startDrawing)
        {
            uiTouchMask.SetActive(true);
        }
        else
        {
            uiTouchMask.SetActive(false);
        }
    }
    public void ChangeNextScene()
    {
        // Wraps through the build indices and skips 0. With 4 scenes, index 3 becomes 4 % 4 = 0
        // and then 1.
        currentLevelindex = (currentLevelindex+1) % totalSceneNum;
        if (currentLevelindex == 0)
            currentLevelindex++;
        // Clears the saved stages so the next scene's Director starts from animation stage 0.
        PlayerPrefs.SetInt("StartPointStage", 0);
        PlayerPrefs.SetInt("AnimationStage", 0);
        StartCoroutine("LoadLevel", currentLevelindex);
    }

    public void ReloadCurrentScene()
    {
        StartCoroutine("LoadLevel", currentLevelindex);
    }
	public void LoadSpecificScene(int index)
	{
        currentLevelindex = index;
		StartCoroutine (LoadLevel (index));
	}

    IEnumerator LoadLevel(int index)
    {
        // Requests made while a load is running are dropped.
        if (!isLoadingScene)
        {
            isLoadingScene = true;
            UIManager.getInstance().FadeBlack(true, 1f);
            yield return new WaitForSeconds(1.2f);
            AsyncOperation async = SceneManager.LoadSceneAsync(index);
            //防止一下子就切換場景。
            async.allowSceneActivation = false;
            while (!async.isDone)
            {
                if (async.progress == 0.9f)
                {
					break;
                }

                yield return null;
            }
			// The resets run before the new scene activates.
			InitializeAll ();
            async.allowSceneActivation = true;

            // Waits for activation to finish before fading back.
            while (async.progress < 1f)
            {
                yield return null;
            }
            UIManager.getInstance().FadeBlack(false, 1f);
            isLoadingScene = false;
        }
    }

    public void GameOver()
    {
        this.ReloadCurrentScene();
    }


    public bool isPlayerInWaterArea
    {
        set
        {
            if (value)
            {
                if (playerAnimControllerInWater != null)
                    PlayerController.getInstance().animator.runtimeAnimatorController = playerAnimControllerInWater;
                else
                    Debug.LogError("playerAnimControllerInWater is null");
            }
            else
            {
                if (playerAnimController != null)
                    PlayerController.getInstance().animator.runtimeAnimatorController = playerAnimController;
                else
                    Debug.LogError("playerAnimController is null");
            }
            // The flag is stored even when the matching controller is missing.
            mIsPlayerInWaterArea = value;
        }
        get
        {
            return mIsPlayerInWaterArea;
        }
    }

    private void InitializeAll()
    {
        isPlayerInWaterArea = false;
        PlayerController.getInstance().InitializeAll();
        CameraController.getInstance().Initialize();
        UIManager.getInstance().Initialize();
        // Clears all DOTween tweens after the other resets have run.
        DOTween.Clear(true);
    }
}
