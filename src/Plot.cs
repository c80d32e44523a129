/*
 * Turns a tap on a land plot into a request for ManagerWild to show its unlock or buy dialog,
 * using a 0.2 world-unit movement threshold to tell taps from drags. What a tap does depends on
 * ManagerShop's status.
 */
using UnityEngine;

public class Plot : MonoBehaviour
{
    bool dragging = false;
    Vector3 oldPos, camfirstPos;
    [SerializeField] private int idPlot;
    // Start is called before the first frame update
    void Start()
    {

    }
    void OnMouseDown()
    {
        oldPos = transform.position;
        camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    void OnMouseDrag()
    {
        if (dragging == false && Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.2f)
        {
            dragging = true;
        }
    }
    void OnMouseUp()
    {
        if (dragging == false)
        {
            // The click plays on any release that was not a drag, even when the final pointer
            // position falls outside the tap threshold.
            ManagerAudio.ins.PlayAudio(Audio.Click);
            if (Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) <= 0.2f)
            {
                switch (ManagerShop.ins.status)
                {
                    // Status 0 closes the tool and any item review before opening the dialog for
                    // idPlot; status 1 calls GuideBack instead; status 2 does nothing.
                    case 0:
                        ManagerTool.ins.DisableTool();
                        ManagerShop.ins.CanelReview();
                        ManagerWild.ins.RegisterUnlockPlot(idPlot);
                        break;
                    case 1:
                        ManagerShop.ins.GuideBack();
                        break;
                    case 2:
                        break;
                }
            }
        }
        else if (dragging == true)
        {
            // Cleared so the next press is judged as a tap again.
            dragging = false;
        }
    }
}
