/*
 * Drives a feeding tool. Pressing saves the tool's position and that of the Quantity label, sets
 * ManagerFoods.idFoodNow, and lifts the tool by 0.1 with the label placed 0.7 above the saved
 * spot. Once the pointer has moved more than 0.1 world units, the tool itself follows the pointer
 * and ManagerTool.dragging is set. On release, tool and label snap back and the scale is reset to
 * 1.
 */
using UnityEngine;

public class ToolCage : MonoBehaviour
{
    private bool dragging;
    private Vector3 oldPos;
    private Vector3 oldAmoutPos;
    private Vector3 camfirstPos;
    [SerializeField]
    private int idTool;
    [SerializeField]
    private GameObject Quantity;
    private void OnMouseDown()
    {
        MainCamera.instance.lockCam();
        oldPos = transform.position;
        oldAmoutPos = Quantity.transform.position;
        ManagerFoods.ins.idFoodNow = idTool;
        camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(oldPos.x, (oldPos.y + 0.1f), oldPos.z);
        Quantity.transform.position = new Vector2(oldPos.x, (oldPos.y + 0.7f));
    }
    private void OnMouseDrag()
    {
        // Once a drag has started it continues every frame, so bringing the pointer back within
        // 0.1 units does not end it.
        if ((!dragging && Vector2.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.1f))
        {
            dragging = true;
            ManagerTool.ins.dragging = true;
        }
        if (dragging)
        {
            Vector3 posCam = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The tool keeps its saved depth rather than the camera's z.
            posCam.z = oldPos.z;
            transform.position = posCam;
        }
    }
    private void OnMouseUp()
    {
        MainCamera.instance.unlockCam();
        if (!dragging)
        {
            transform.localScale = new Vector3(1, 1, 1);
            transform.position = oldPos;
            Quantity.transform.position = oldAmoutPos;
        }
        else if (dragging == true)
        {
            dragging = false;
            ManagerTool.ins.dragging = false;
            transform.localScale = new Vector3(1, 1, 1);
            transform.position = oldPos;
            Quantity.transform.position = oldAmoutPos;
        }
    }
}
