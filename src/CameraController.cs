using UnityEngine;

public class CameraController : MonoBehaviour
{
    private static CameraController mCameraController;

    /// <summary>
    /// Returns the cached instance or the first one found; logs an error and returns null when none
    /// exists.
    /// </summary>
    public static CameraController getInstance()
    {
        if (mCameraController == null)
        {
            mCameraController = FindObjectOfType<CameraController>();
            if (mCameraController == null)
            {
                Debug.LogError("Camera Controller do not exist ! ! !");
                return null;
            }
        }
        return mCameraController;
    }

    /// <summary>
    /// Snaps onto the position's x and y at once; the camera keeps its own z.
    /// </summary>
    public void MoveTo(Vector3 position)
    {
        transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    /// <summary>
    /// Puts the camera back on the player.
    /// </summary>
    public void Initialize()
    {
        MoveTo(PlayerController.getInstance().transform.position);
    }
}
