/*
 * Treats a short press on the map as a tap rather than a drag and, depending on the shop's status,
 * asks the shop to review an item at this object's position.
 */
using UnityEngine;

public class Maps : MonoBehaviour
{
    bool dragging = false;
    Vector3 camfirstPos;
    void OnMouseDown()
    {
        camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    void OnMouseDrag()
    {
        // Once the pointer moves more than 0.1 world units from the press point, the press counts
        // as a drag until release.
        if (dragging == false && Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.1f)
        {
            dragging = true;
        }
    }

    void OnMouseUp()
    {
        if (dragging == false)
        {
            if (Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) <= 0.1f)
            {
                // Status 0 also disables the active tool before the review, status 1 only reviews,
                // status 2 ignores the tap.
                switch (ManagerShop.ins.status)
                {
                    case 0:
                        ManagerTool.ins.DisableTool();
                        ManagerShop.ins.RegisterReviewItem(transform.position);
                        break;
                    case 1:                        
                        ManagerShop.ins.RegisterReviewItem(transform.position);
                        break;
                    case 2:
                        break;
                }
            }
        }
        else if (dragging == true)
        {
            // Cleared so the next press starts as a tap again.
            dragging = false;
        }
    }
}
