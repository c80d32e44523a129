/*
 * Controls a placement preview for a purchased item on the map. While status is 0, the player can
 * drag the preview, and it snaps to whichever "Maps"-tagged object lies under the pointer.
 * Overlaps reported through Overlap and UnOverlap tint the preview and block confirmation. A short
 * tap with no overlap charges the coins, shows a timed progress prefab, and then passes the
 * position and this object to the manager that matches the bought item's kind. Sorting order is
 * derived from height, so lower pieces draw in front.
 */
using System.Collections;
using UnityEngine;

public class Review : MonoBehaviour
{
    /// <summary>
    /// 0 while the preview can be moved and confirmed; set to 1 once building starts, after which
    /// input and overlap updates are ignored.
    /// </summary>
    private int status;
    /// <summary>
    /// Number of Foot triggers currently touching the preview; overlap stays true until this count
    /// returns to 0.
    /// </summary>
    private int couter;
    private bool dragging;
    private bool overlap;
    private bool isRunIE;
    /// <summary>
    /// About 0.498, the channel level used for both the gray tint and the reddish tint in ColorS.
    /// </summary>
    private float pointColor = 127f / 255f;
    private Vector2 camfirstPos;
    private IEnumerator onDrag;
    [SerializeField]
    private OrderPro[] orderPro;
    [SerializeField]
    private Collider2D[] collider2Ds;

    private void Start()
    {
    }

    public void Order()
    {
        // y * -100 is truncated to int, so y = 1.5 gives -150 and a part with order 2 gets -148; a
        // lower position yields a larger order and draws on top.
        int order = (int)(transform.position.y * -100f);
        for (int i = 0; i < orderPro.Length; i++)
        {
            for (int j = 0; j < orderPro[i].SprRenderer.Length; j++)
            {
                orderPro[i].SprRenderer[j].sortingOrder = order + orderPro[i].order;
            }
        }
    }
    void ColorS(float r, float g, float b, float a)
    {
        for (int i = 0; i < orderPro.Length; i++)
        {
            for (int j = 0; j < orderPro[i].SprRenderer.Length; j++)
            {
                orderPro[i].SprRenderer[j].color = new Color(r, g, b, a);
            }
        }
    }
    public void StartMove()
    {
        dragging = true;
        for (int i = 0; i < orderPro.Length; i++)
        {
            for (int j = 0; j < orderPro[i].SprRenderer.Length; j++)
            {
                orderPro[i].SprRenderer[j].sortingLayerName = "Move";
            }
        }
        // The preview's own colliders are disabled during the move so they do not stop the point
        // raycast in OnMouseDrag.
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].enabled = false;
        }
    }
    public void DoneMove()
    {
        dragging = false;
        for (int i = 0; i < orderPro.Length; i++)
        {
            for (int j = 0; j < orderPro[i].SprRenderer.Length; j++)
            {
                orderPro[i].SprRenderer[j].sortingLayerName = "Default";
            }
        }
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].enabled = true;
        }
        // Sorting is recomputed from the new resting height after the renderers return to the
        // Default layer.
        Order();
    }
    private void OnMouseDown()
    {
        if (status == 0)
        {
            // lockCam here is paired with unlockCam in OnMouseUp, which runs on every release
            // while status is 0.
            MainCamera.instance.lockCam();
            camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }
    private void OnMouseDrag()
    {
        if (status == 0)
        {
            if (!dragging)
            {
                // The pointer must move more than 0.2 world units before the press becomes a move;
                // anything shorter stays a tap.
                if (Vector2.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.2f)
                {
                    dragging = true;
                    StartMove();
                }
            }
            else if (dragging == true)
            {
                Vector2 camclick = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // A zero-direction ray tests only the point itself, giving the collider under the
                // pointer; a Maps hit moves the preview to that object's position, so it moves in
                // tile steps rather than freely.
                RaycastHit2D hit = Physics2D.Raycast(camclick, Vector2.zero);
                if (hit.transform != null && hit.transform.tag == "Maps")
                {
                    Vector2 posMap = hit.transform.position;
                    transform.position = posMap;
                }
            }
        }
    }
    private void OnMouseUp()
    {
        if (status == 0)
        {
            MainCamera.instance.unlockCam();
            if (!dragging)
            {
                if (Vector2.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) <= 0.2f)
                {
                    if (status == 0)
                    {
                        if (overlap == false)
                        {
                            ManagerTool.ins.DisableTool();
                            // status becomes 1 before the coroutine starts, so taps, drags and
                            // overlap changes are ignored while building.
                            status = 1;
                            StartCoroutine(TimeToCreateField());
                        }
                        else if (overlap == true)
                        {
                            string thongbao = Application.systemLanguage == SystemLanguage.Vietnamese ? "Không đủ khoảng trống!" : "Not enought slot!";
                            Notification.ins.Below(thongbao);
                        }
                    }
                }
            }
            else if (dragging == true)
            {
                DoneMove();
            }
        }
    }
    IEnumerator TimeToCreateField()
    {
        // The purchase details come from the shop manager, and their coin cost is deducted before
        // the wait begins.
        InforBuy inforBuy = ManagerShop.ins.ReviewDone(); 

        ManagerCoin.ins.MinusCoin(inforBuy.coin);
        Vector3 target = this.transform.position;
       
        GameObject TimeWait = ManagerTool.ins.TimeWaitPrefabs;
        GameObject timewait = Instantiate(TimeWait, target, Quaternion.identity);
        ManagerTimeWait mnTimeWait = timewait.GetComponent<ManagerTimeWait>();
        // 100 steps of 0.01 fill the bar, each waiting timeBuild / 100 seconds, so timeBuild = 5
        // gives 0.05 s per step and about 5 s in total.
        for (int i = 0; i < 100; i++)
        {
            mnTimeWait.content.fillAmount += 0.01f;
            yield return new WaitForSeconds(inforBuy.timeBuild / 100f);
        }
        Destroy(timewait);
        // idKind 0, 1, 3 and 4 select the crop, breed, tree and decoration managers, each given
        // the position and this preview object; any other value registers nothing.
        switch (inforBuy.idKind)
        {
            case 0:
                ManagerCrop.ins.RegisterCreateField(inforBuy.idIdentification, target, gameObject);
                break;
            case 1:
                ManagerBreed.ins.RegisterCreeteBreed(inforBuy.idIdentification, target, gameObject);
                break;
            case 3:
                ManagerTree.ins.RegisterCreeteTree(inforBuy.idIdentification, target, gameObject);
                break;
            case 4:
                ManagerDecorate.ins.RegisterCreeteDCR(inforBuy.idIdentification, target, gameObject);
                break;
        }
    }
    public void Overlap()
    {
        if (status == 0)
        {
            couter++;
            // Only the first overlapping foot applies the reddish tint (1, 0.498, 0.498); later
            // feet just raise the count.
            if (couter == 1)
            {
                overlap = true;
                ColorS(1, pointColor, pointColor, 1);
            }
        }
    }
    public void UnOverlap()
    {
        if (status == 0)
        {
            couter--;
            // When the last foot leaves, the gray tint returns and a tap can confirm again.
            if (couter == 0)
            {
                overlap = false;
                ColorS(pointColor, pointColor, pointColor, 1);
            }
        }
    }
}
