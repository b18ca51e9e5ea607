using UnityEngine;

public class HitEffect : MonoBehaviour
{

    private float randRotation;
    // Use this for initialization
    void Start()
    {
        // A random tilt of 0 to 90 degrees makes repeated hits look different.
        transform.Rotate(Vector3.forward,Random.Range(0,90f));
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Invoked by name, not from this class.
    /// </summary>
    public void KillSelf()
    {
        Destroy(gameObject);
    }
}
