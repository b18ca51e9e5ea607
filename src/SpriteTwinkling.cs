/*
 * Flashes a sprite white. Start loads a lit or unlit sprite material and a white one from
 * Resources, and StartTwinkling shows the white material for twinklingTime before restoring the
 * sprite material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteTwinkling : MonoBehaviour
{
    private Material white;
    private Material sprite;
    [SerializeField]
    private bool isReceiveLight = false;
    private Renderer myRenderer;
    [SerializeField]
    public float twinklingTime = 0.08f;

    // Use this for initialization
    void Start()
    {
        myRenderer = GetComponent<SpriteRenderer>();
        if (isReceiveLight)
        {
            sprite = Resources.Load<Material>("Materials/2DDiffuse");
        }
        else
        {
            sprite = Resources.Load<Material>("Materials/2DSprite");
        }
        myRenderer.material = sprite;
        white = Resources.Load<Material>("Materials/2DWhite");
    }

    IEnumerator Twinkling()
    {
        myRenderer.material = white;
        yield return new WaitForSeconds(twinklingTime);
        myRenderer.material = sprite;
    }
    /// <summary>
    /// Needs Start to have run, since the materials are loaded there. Overlapping calls each
    /// restore the sprite material after their own wait.
    /// </summary>
    public void StartTwinkling()
    {
        StartCoroutine(Twinkling());
    }
}
