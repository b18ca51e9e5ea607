/*
 * Eases this object toward followTarget on x and y while it is farther away than radius, keeping
 * the z it had at Start.
 */
using UnityEngine;

public class SmoothTarget : MonoBehaviour {
    private Vector3 smoothPosition = Vector3.zero;
    public Transform followTarget;
    public float radius;
    public float smooth;
    // Use this for initialization
    void Start () {
        smoothPosition.z = transform.position.z;
    }

    // Update is called once per frame
    void FixedUpdate () {
        if (CheckMargin())
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step: smooth 5 with a step of 0.02
            // closes 10% of the gap per step.
            smoothPosition.x = Mathf.Lerp(transform.position.x, followTarget.position.x, smooth * Time.deltaTime);
            smoothPosition.y = Mathf.Lerp(transform.position.y, followTarget.position.y, smooth * Time.deltaTime);
            transform.position = smoothPosition;
        }
    }

    private bool CheckMargin()
    {
        return Vector3.Distance(transform.position, followTarget.position) > radius;
    }
}
