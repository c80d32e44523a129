/*
 * Lets a placed decoration be moved or tapped. A press darkens it and starts waitDrag. If the
 * pointer stays within 0.2 units for 0.65 seconds, the camera locks and the drag starts.
 * OnMouseDrag then snaps the item to the map tile under the pointer. OnMouseUp saves the spot, or
 * puts the item back if Overlap calls left it touching other items. A release before the hold
 * completes, with little travel, acts as a tap whose effect depends on the shop's status.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A placed decoration: hold it to move it between map tiles, tap it in remove mode to take it
/// away. Its spot is saved under keys ending in idDCR, "-" and idSeri.
/// </summary>
public class Decorate : MonoBehaviour
{
    bool isIEDrag = false;
    bool dragging = false;
    public int idSeri;
    bool overlap = false;
    /// <summary>
    /// Counts the overlaps reported during a drag; the drop is blocked while it is above zero.
    /// </summary>
    int coutTrigger = 0;
    /// <summary>
    /// Spot at the press, restored when a drop lands on another item.
    /// </summary>
    Vector3 oldPos;
    /// <summary>
    /// World point of the press, the reference for every 0.2-unit travel test.
    /// </summary>
    Vector3 camfirstPos;
    IEnumerator IEDrag = null;
    Rigidbody2D rgb2D;
    [SerializeField] int idDCR;
    [SerializeField] OrderPro[] sprDCR;
    [SerializeField] Collider2D[] collider2Ds;

    void Start()
    {
        SetOrder();
        InitData();
    }
    public void SetOrder()
    {
        // Lower items draw in front: y 1.5 gives -150 and y -2 gives 200, plus each group's
        // offset. The cast truncates, so items less than 0.01 apart in y can share an order.
        int order = (int)(transform.position.y * -100);
        for (int i = 0; i < sprDCR.Length; i++)
        {
            for (int k = 0; k < sprDCR[i].SprRenderer.Length; k++)
            {
                sprDCR[i].SprRenderer[k].sortingOrder = order + sprDCR[i].order;
            }
        }
    }
    private void ColorS(float r, float g, float b, float a)
    {
        for (int i = 0; i < sprDCR.Length; i++)
        {
            for (int k = 0; k < sprDCR[i].SprRenderer.Length; k++)
            {
                sprDCR[i].SprRenderer[k].color = new Color(r, g, b, a);
            }
        }
    }
    public void StartMove()
    {
        dragging = true;
        // With the item's own colliders off, the raycast in OnMouseDrag cannot hit the item
        // itself.
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].enabled = false;
        }
        // The kinematic body exists only for the drag; DoneMove destroys it.
        rgb2D = gameObject.AddComponent<Rigidbody2D>();
        rgb2D.bodyType = RigidbodyType2D.Kinematic;
    }
    public void DoneMove()
    {
        dragging = false;
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].enabled = true;
        }
        SetOrder();
        Destroy(rgb2D);
    }
    void OnMouseDown()
    {
        oldPos = transform.position;
        camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        ColorS(0.3f, 0.3f, 0.3f, 1);
        IEDrag = waitDrag();
        StartCoroutine(IEDrag);
    }
    IEnumerator waitDrag()
    {
        isIEDrag = true;
        // After 0.1 s the hold mark appears 0.2 units above the press; the check below comes 0.65
        // s after the press.
        yield return new WaitForSeconds(0.1f);
        Vector3 target = new Vector3(camfirstPos.x, camfirstPos.y + 0.2f, 0f);
        ManagerTool.ins.RegisterTimeMove(target);
        yield return new WaitForSeconds(0.55f);
        // Only a pointer still within 0.2 units of the press turns the hold into a drag.
        if (Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 0.2f)
        {
            MainCamera.instance.lockCam();
            ManagerTool.ins.CloseTimeMove();
            ManagerTool.ins.DisableTool();
            ManagerShop.ins.CanelReview();
            ColorS(1, 1, 1, 1);
            StartMove();
        }
    }
    void OnMouseDrag()
    {
        if (dragging)
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.transform != null && hit.transform.tag == "Maps")
            {
                // The Vector2 cast places the item at the tile's x and y with z 0.
                transform.position = (Vector2)hit.transform.position;
            }
        }
        else if (isIEDrag && Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.2f)
        {
            // Moving past 0.2 units before the hold completes cancels it.
            isIEDrag = false;
            StopCoroutine(IEDrag);
            ColorS(1, 1, 1, 1);
            ManagerTool.ins.CloseTimeMove();
        }
    }
    void OnMouseUp()
    {
        // True only when the release comes while the hold is still pending, before any drag began.
        bool tap = isIEDrag;
        if (isIEDrag)
        {
            isIEDrag = false;
            StopCoroutine(IEDrag);
            ManagerTool.ins.CloseTimeMove();
        }
        if (!dragging)
        {
            ColorS(1, 1, 1, 1);
            // A pan cancels the hold, and is no tap even though the ground follows the pointer.
            if (tap && Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) <= 0.2f)
            {
                ManagerAudio.ins.PlayAudio(Audio.Click);
                // Status 0 closes the tools and the shop preview, 1 calls GuideBack, and 2 deletes
                // the item; other values do nothing beyond the click sound.
                switch (ManagerShop.ins.status)
                {
                    case 0:
                        ManagerTool.ins.DisableTool();
                        ManagerShop.ins.CanelReview();
                        break;
                    case 1:
                        ManagerShop.ins.GuideBack();
                        break;
                    case 2:
                        // With all four keys gone, InitData treats a later item with the same ids
                        // as new.
                        PlayerPrefs.DeleteKey("StatusDCR" + idDCR + "-" + idSeri);
                        PlayerPrefs.DeleteKey("PosDCRX" + idDCR + "-" + idSeri);
                        PlayerPrefs.DeleteKey("PosDCRY" + idDCR + "-" + idSeri);
                        PlayerPrefs.DeleteKey("PosDCRZ" + idDCR + "-" + idSeri);
                        ManagerDecorate.ins.RegisterDeleteDCR(idDCR, idSeri, gameObject);
                        break;
                }
            }
        }
        else
        {
            MainCamera.instance.unlockCam();
            DoneMove();
            // A drop on a free spot is saved; a drop on another item goes back.
            if (!overlap)
            {
                SavePosition();
            }
            else
            {
                overlap = false;
                // The counter is cleared along with the flag so the next drag starts from zero.
                coutTrigger = 0;
                transform.position = oldPos;
                SetOrder();
                ColorS(1, 1, 1, 1);
            }
        }
    }
    public void Overlap()
    {
        if (dragging)
        {
            // With two items touching, leaving one keeps the tint red; the tint changes only when
            // the count reaches 1 or returns to 0.
            coutTrigger++;
            if (coutTrigger == 1)
            {
                overlap = true;
                ColorS(1, 0.498f, 0.498f, 1);
            }
        }
    }
    public void UnOverlap()
    {
        if (dragging)
        {
            coutTrigger--;
            if (coutTrigger == 0)
            {
                overlap = false;
                ColorS(1, 1, 1, 1);
            }
        }
    }
    void SavePosition()
    {
        // Keys join idDCR and idSeri; idDCR 3 with idSeri 7 gives PosDCRX3-7.
        PlayerPrefs.SetFloat("PosDCRX" + idDCR + "-" + idSeri, transform.position.x);
        PlayerPrefs.SetFloat("PosDCRY" + idDCR + "-" + idSeri, transform.position.y);
        PlayerPrefs.SetFloat("PosDCRZ" + idDCR + "-" + idSeri, transform.position.z);
    }
    /// <summary>
    /// A new decoration saves its status and spot, the keys ManagerDecorate.InitData reads.
    /// </summary>
    private void InitData()
    {
        // An existing status key means the spot was saved before, so nothing is overwritten.
        if (!PlayerPrefs.HasKey("StatusDCR" + idDCR + "-" + idSeri))
        {
            PlayerPrefs.SetInt("StatusDCR" + idDCR + "-" + idSeri, 0);
            SavePosition();
        }
    }
}
