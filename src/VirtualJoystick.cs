using UnityEngine;

/// <summary>
/// On-screen joystick; GameManager only holds it.
/// </summary>
public class VirtualJoystick : MonoBehaviour {
}
