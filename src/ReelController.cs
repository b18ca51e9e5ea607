/*
 * Animates a reel panel. OpenTheReel and CloseTheReel tween its size between 176×720 and 1280×720
 * and return the duration for callers to wait on. ScrollTheReel starts both side animators and
 * sets isScrolling, after which Update drives the scrollbar down to 0 and stops the animators.
 */
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;

public class ReelController : MonoBehaviour {
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private Animator rightReelAnimator;
    [SerializeField]
    private Animator leftReelAnimator;
    public bool isScrolling;
    [SerializeField]
    private Scrollbar mScrollbar;
    private Vector2 closeV2 = new Vector2(176, 720);
    private Vector2 openV2 = new Vector2(1280, 720);
    public float scrollTotalTime;
    [SerializeField]
    private float openCloseTime;
    private bool isFirstUpdate = true;
	// Update is called once per frame
	void Update () {
		if(isScrolling)
        {
            Scrolling();
        }
	}
    [ContextMenu("OpenTheReel")]
    public float OpenTheReel()
    {
        rectTransform.DOSizeDelta(openV2,openCloseTime,false);
        return openCloseTime;
    }
    [ContextMenu("CloseTheReel")]
    public float CloseTheReel()
    {
        rectTransform.DOSizeDelta(closeV2,openCloseTime);
        return openCloseTime;
    }
    public void ScrollTheReel()
    {
        isScrolling = true;
        rightReelAnimator.Play("Reel_Scroll");
        leftReelAnimator.Play("Reel_Scroll");
    }
    void Scrolling()
    {
        // The scrollbar is set to 1 only on the first scroll in this component's lifetime.
        if (isFirstUpdate)
        {
            isFirstUpdate = false;
            mScrollbar.value = 1f;
        }
        // Falls by 1/scrollTotalTime per second: with 10 seconds this is about 0.0017 per frame at
        // 60 fps, reaching 0 after 10 s.
        mScrollbar.value -= (1 / scrollTotalTime) * Time.deltaTime;
        if (mScrollbar.value <= 0f)
        {
            isScrolling = false;
            rightReelAnimator.Play("Nothing");
            leftReelAnimator.Play("Nothing");
        }
    }
}
