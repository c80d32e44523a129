/*
 * Drives a harvest tool for animals. Pressing saves its position, writes idTool to
 * ManagerTool.idToolHarvestBreed and lifts it by 0.1. After the pointer moves more than 0.1 world
 * units, the tool follows the pointer at its saved depth with ManagerTool.dragging set. Release
 * clears the flag and returns the tool to its saved spot at scale 1.
 */
using UnityEngine;

public class ToolHarvestBreed : MonoBehaviour
{
    private bool dragging;
    private Vector3 oldPos;
    private Vector3 camfirstPos;
    [SerializeField]
    private int idTool;

    private void OnMouseDown()
    {
        MainCamera.instance.lockCam();
        oldPos = transform.position;
        camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        ManagerTool.ins.idToolHarvestBreed = idTool;
        transform.position = new Vector3(oldPos.x, (oldPos.y + 0.1f), oldPos.z);
    }
    private void OnMouseDrag()
    {
        if ((!dragging && Vector2.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.1f))
        {
            dragging = true;
            ManagerTool.ins.dragging = true;
        }
        if (dragging)
        {
            Vector3 posCam = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            posCam.z = oldPos.z;
            transform.position = posCam;
        }
    }
    private void OnMouseUp()
    {
        MainCamera.instance.unlockCam();
        if (!dragging)
        {
            // A tap and a drag end the same way, restoring the saved position and unit scale.
            transform.localScale = new Vector3(1, 1, 1);
            transform.position = oldPos;
        }
        else if (dragging == true)
        {
            dragging = false;
            ManagerTool.ins.dragging = false;
            transform.localScale = new Vector3(1, 1, 1);
            transform.position = oldPos;
        }
    }
}
