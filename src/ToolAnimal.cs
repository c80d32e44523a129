/*
 * Drives an animal tool icon. Pressing lifts the icon by 0.1 and records its id in ManagerTool.
 * Dragging beyond 0.1 world units hides the icon and spawns AnimalPrefabs as a ghost that follows
 * the pointer. Releasing restores the icon and destroys the ghost, and ManagerTool.dragging
 * mirrors the drag while it lasts.
 */
using UnityEngine;

public class ToolAnimal : MonoBehaviour
{
    private bool dragging;
    private Vector3 oldPos;
    private Vector3 oldScale;
    private Vector3 origin;
    private GameObject Animal;
    [SerializeField]
    private int idAnimal;
    [SerializeField]
    private SpriteRenderer sprRenderer;
    [SerializeField]
    private GameObject AnimalPrefabs;

    private void OnMouseDown()
    {
        MainCamera.instance.lockCam();
        Review();
        ManagerTool.ins.idAnimal = idAnimal;
        origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    private void OnMouseDrag()
    {
        if (!dragging)
        {
            if (Vector3.Distance(origin, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.1f)
            {
                dragging = true;
                ManagerTool.ins.dragging = true;
                DisReview();
                // Position and scale return to the values saved by Review before the icon is made
                // invisible, so it reappears in its place on release.
                transform.position = oldPos;
                sprRenderer.color = new Color(1, 1, 1, 0f);
                Animal = Instantiate(AnimalPrefabs, transform.position, Quaternion.identity);
            }
        }
        else if (dragging)
        {
            Vector3 posCam = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Keeping the saved z stops the ghost from taking the camera's depth from
            // ScreenToWorldPoint.
            posCam.z = oldPos.z;
            Animal.transform.position = posCam;
        }
    }
    private void OnMouseUp()
    {
        MainCamera.instance.unlockCam();
        if (!dragging)
        {
            DisReview();
        }
        else if (dragging)
        {
            dragging = false;
            ManagerTool.ins.dragging = false;
            sprRenderer.color = new Color(1, 1, 1, 1f);
            // The ghost exists only during a drag, so a plain tap never reaches this Destroy.
            Destroy(Animal);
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
