using UnityEngine;

/// <summary>
/// Pans the view while the pointer is held and moved, so the ground follows it. Item and tool
/// drags, dialogs and the shop lock it.
/// </summary>
public class MainCamera : MonoBehaviour
{
    public static MainCamera instance = null;
    private bool isLock;
    private Vector3 origin;
    private Camera cam;

    private void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != this) Destroy(gameObject);
        cam = GetComponent<Camera>();
    }
    public void lockCam()
    {
        isLock = true;
    }
    public void unlockCam()
    {
        isLock = false;
    }
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            origin = cam.ScreenToWorldPoint(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0) && !isLock)
        {
            transform.position += origin - cam.ScreenToWorldPoint(Input.mousePosition);
        }
    }
}
