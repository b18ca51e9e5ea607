using UnityEngine;

/// <summary>
/// touched is true while another collider is inside this trigger.
/// </summary>
public class ColliderControl : MonoBehaviour
{
    public bool touched;

    void OnTriggerEnter2D(Collider2D other)
    {
        touched = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        touched = false;
    }
}
