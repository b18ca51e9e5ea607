using UnityEngine;
using DG.Tweening;

public class UIManager : MonoBehaviour
{
    private static UIManager mUIManager;
    [SerializeField]
    private CanvasGroup blackCover;

    /// <summary>
    /// Returns the cached instance or the first one found; logs an error and returns null when none
    /// exists.
    /// </summary>
    public static UIManager getInstance()
    {
        if (mUIManager == null)
        {
            mUIManager = FindObjectOfType<UIManager>();
            if (mUIManager == null)
            {
                Debug.LogError("UI Manager do not exist ! ! !");
                return null;
            }
        }
        return mUIManager;
    }

    /// <summary>
    /// Fades the full-screen cover to black (alpha 1) or clear (alpha 0) over duration seconds.
    /// </summary>
    public void FadeBlack(bool toBlack, float duration)
    {
        blackCover.DOFade(toBlack ? 1f : 0f, duration);
    }

    /// <summary>
    /// The cover is fully black, since the scene loads behind it.
    /// </summary>
    public void Initialize()
    {
        blackCover.alpha = 1f;
    }
}
