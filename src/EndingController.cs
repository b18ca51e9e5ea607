/*
 * Resets the saved "Level" to 0 on Start, then plays the ending once: the reel moves in, opens,
 * scrolls, closes and moves out, and then the next scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG;
using DG.Tweening;
public class EndingController : MonoBehaviour {
    [SerializeField]
    private ReelController reel;
    [SerializeField]
    private RectTransform exitRect;
    [SerializeField]
    private RectTransform enterRect;
	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("Level", 0);
        StartCoroutine(IEEnding());
    }

    IEnumerator IEEnding () {
        yield return new WaitForSeconds(2f);
        reel.transform.DOMove(enterRect.position,2f);
        yield return new WaitForSeconds(2f);
        // OpenTheReel and CloseTheReel return the length of their tween, so each wait ends when
        // that tween does.
        yield return new WaitForSeconds(reel.OpenTheReel());
        reel.ScrollTheReel();
        yield return new WaitForSeconds(reel.scrollTotalTime);
        yield return new WaitForSeconds(reel.CloseTheReel());
        reel.transform.DOMove(exitRect.position, 2f);
        yield return new WaitForSeconds(2f);
        GameManager.getInstance().ChangeNextScene();
    }
}
