/*
 * Turns this sprite into a tap-to-cycle switch. A short press shows the next object in ChangeGroup
 * and hides the current one, wrapping to the first after the last. The press darkens the sprite.
 * Moving the pointer more than 0.1 world units before release counts as a drag, which restores the
 * color and cancels the switch.
 */
using UnityEngine;

public class Change : MonoBehaviour
{
    private int dem;
    private bool dragging;
    private Vector3 camfirstPos;
    [SerializeField]
    private SpriteRenderer sprRenderer;
    [SerializeField]
    private GameObject[] ChangeGroup;

    private void OnMouseDown()
    {
        sprRenderer.color = new Color(0.6f, 0.6f, 0.6f, 1f);
        camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    private void OnMouseDrag()
    {
        if (!dragging)
        {
            if (Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.1f)
            {
                sprRenderer.color = Color.white;
                dragging = true;
            }
        }
    }
    private void OnMouseUp()
    {
        sprRenderer.color = Color.white;
        if (!dragging)
        {
            if (Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) <= 0.1f)
            {
                // With three entries dem goes 0→1→2, then the branch below wraps 2→0; each step
                // deactivates the old entry before activating the new one.
                if (dem < (ChangeGroup.Length - 1))
                {
                    ChangeGroup[dem].SetActive(false);
                    dem++;
                    ChangeGroup[dem].SetActive(true);
                }
                else if (dem == (ChangeGroup.Length - 1))
                {
                    ChangeGroup[dem].SetActive(false);
                    dem = 0;
                    ChangeGroup[dem].SetActive(true);
                }
            }
        }
        else if (dragging == true)
        {
            // Clearing the flag here lets the next press start again as a possible tap.
            dragging = false;
        }
    }
}
