/*
 * Drives a seed icon in the crop toolbar. A press takes effect only when
 * ManagerShop.StatusProduct(5, idSeed) returns 1, and blStatus then gates drag and release so that
 * a press that failed this check is ignored until release. Dragging beyond 0.1 world units hides
 * the icon, hides the crop tools through ManagerTool, and spawns a seed ghost with the icon's
 * sprite that follows the pointer. Release restores everything and destroys the ghost.
 */
using UnityEngine;

public class ToolCrops : MonoBehaviour
{
    private bool blStatus;
    private bool dragging;
    private SpriteRenderer sprRenderer;
    private Vector3 oldPos;
    private Vector3 origin;
    private Vector3 oldScale;
    private GameObject SeedPrefabs;
    [SerializeField]
    private int idSeed;

    private void Start()
    {
        // Cached once here; OnMouseDrag and OnMouseUp use it to hide and show the icon and to copy
        // its sprite.
        sprRenderer = GetComponent<SpriteRenderer>();
    }
    private void OnMouseDown()
    {
        if (ManagerShop.ins.StatusProduct(5, idSeed) == 1)
        {
            blStatus = true;
            MainCamera.instance.lockCam();
            ManagerTool.ins.idSeed = idSeed;
            Review();
            origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }
    private void OnMouseDrag()
    {
        if (blStatus)
        {
            if (!dragging)
            {
                if (Vector2.Distance(origin, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.1f)
                {
                    dragging = true;
                    DisReview();
                    transform.position = oldPos;
                    sprRenderer.color = new Color(1, 1, 1, 0f);
                    SeedPrefabs = Instantiate(ManagerTool.ins.SeedsPrefabs, transform.position, Quaternion.identity);
                    // The shared seed prefab borrows this icon's sprite, so the ghost looks like
                    // the chosen seed.
                    SeedPrefabs.GetComponent<SpriteRenderer>().sprite = sprRenderer.sprite;
                    ManagerTool.ins.HideToolCrops();
                    ManagerTool.ins.dragging = true;
                }
            }
            else if (dragging)
            {
                Vector3 posCam = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                posCam.z = oldPos.z;
                SeedPrefabs.transform.position = posCam;
            }
        }

    }
    private void OnMouseUp()
    {
        if (blStatus)
        {
            // Cleared first, so this release ends the gated sequence whatever branch follows.
            blStatus = false;
            MainCamera.instance.unlockCam();
            if (!dragging)
            {
                DisReview();
            }
            else if (dragging)
            {
                dragging = false;
                ManagerTool.ins.dragging = false;
                ManagerTool.ins.AppearToolCrops();
                sprRenderer.color = new Color(1, 1, 1, 1f);
                Destroy(SeedPrefabs);
                // collidered is read and cleared here; when it was set during the drag, the tool
                // panel is closed through DisableTool.
                if (ManagerTool.ins.collidered)
                {
                    ManagerTool.ins.collidered = false;
                    ManagerTool.ins.DisableTool();
                }
            }
        }
    }
    void Review()
    {
        oldPos = transform.position;
        oldScale = transform.localScale;
        transform.position = new Vector3(oldPos.x, (oldPos.y + 0.1f), oldPos.z);
    }
    void DisReview()
    {
        transform.localScale = oldScale;
        transform.position = oldPos;
    }
}
