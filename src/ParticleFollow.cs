using UnityEngine;

/// <summary>
/// Snaps this object onto the target every frame with no smoothing.
/// </summary>
public class ParticleFollow : MonoBehaviour
{

    public GameObject target;
    public GameObject particle;
    // Use this for initialization
    void Start()
    {
        transform.position = target.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = target.transform.position;
    }
    public void Stop()
    {
        // Toggling the child object pauses the effect while keeping this follower alive.
        particle.SetActive(false);
    }

    public void Play()
    {
        particle.SetActive(true);
    }
}
