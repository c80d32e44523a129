using UnityEngine;

/// <summary>
/// Pans the view once the held pointer has gone more than 0.2 units from the press, so the ground
/// follows it, and zooms with the mouse wheel between sizes 3.84 and 7.68. Item and tool drags,
/// dialogs and the shop lock it.
/// </summary>
public class MainCamera : MonoBehaviour
{
    public static MainCamera instance = null;
    private bool isLock;
    private Vector3 origin;
    private bool isPan;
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
            isPan = false;
        }
        else if (Input.GetMouseButton(0) && !isLock)
        {
            // The game's tap tests measure the pointer's travel over the ground, so the ground stays
            // still until the press is clearly a drag.
            Vector3 pointer = cam.ScreenToWorldPoint(Input.mousePosition);
            isPan = isPan || Vector3.Distance(origin, pointer) > 0.2f;
            if (isPan) transform.position += origin - pointer;
        }
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll != 0 && !isLock)
        {
            cam.orthographicSize = Mathf.Clamp(cam.orthographicSize - scroll * 9.6f, 3.84f, 7.68f);
        }
    }
}
