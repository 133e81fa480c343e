using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform lockTarget;
    public bool stayLocked;

    private void Awake()
    {
        TileManager.cameraController = this;
    }

    private void LateUpdate()
    {
        // While locked the camera stays on its target, after that target has moved this frame.
        if (stayLocked)
        {
            transform.position = lockTarget.position;
        }
    }
}
