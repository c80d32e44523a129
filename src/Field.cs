/*
 * Runs one farm plot: it sorts its sprites by height, treats a press as a tap, a cancelled pan or
 * a long hold that starts a move, and grows a crop through four sprites on a one-second countdown.
 * Press, hold and release pass through OnMouseDown, waitDrag, OnMouseDrag and OnMouseUp, which
 * share camfirstPos, isRunIE and dragging. Seed drops arrive through OnTriggerEnter2D, and overlap
 * reports arrive through Overlap and UnOverlap. All plot state is kept in PlayerPrefs under keys
 * ending in idField followed by idSeri, so idSeri must be set before Start reads them in InitData.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Field : MonoBehaviour
{
    /// <summary>
    /// Serial of this plot within its field type. ManagerCrop sets it right after instantiating,
    /// and it forms the end of every PlayerPrefs key this class uses.
    /// </summary>
    public int idSeri;
   
    private IEnumerator onDrag;
    private Vector3 oldPos;
    private Vector3 camfirstPos;
    private bool dragging = false;
    private bool overlap = false;

    /// <summary>
    /// Set when waitDrag starts and cleared only by OnMouseDrag or OnMouseUp, so it stays true
    /// after a completed hold.
    /// </summary>
    private bool isRunIE = false;
	   
	//time and id crop
	private int status = 0;
    [SerializeField]
    private int idField;
    [SerializeField]
    private GameObject Shadow;
	
    private int idSeed = 0;
    /// <summary>
    /// Seconds left until the crop is ready. totalTime keeps the seed's full growth time so the
    /// stage thresholds can be derived from it.
    /// </summary>
    private int timeLive = 0;
    private int totalTime = 0;
    [SerializeField]
    private SpriteRenderer sprCrop;
    private IEnumerator IETimeLive;
    /// <summary>
    /// Number of Foot triggers touching while dragging. overlap stays true while this is above
    /// zero.
    /// </summary>
    private int coutTrigger = 0;

    private Rigidbody2D rgb2D;

    [SerializeField]
    private OrderPro[] orderPro;
    [SerializeField]
    private Collider2D[] collider2Ds;

    private void Start()
    {
        Order();
        InitData();
    }
    public void Order()
    {
        // Lower plots get higher orders and draw on top: y = 1.25 gives -125 and y = -2 gives 200,
        // and each OrderPro group then adds its own offset.
        int order = (int)(this.transform.position.y * -100);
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
                // Renderers use the Move sorting layer for the drag and go back to Default in
                // DoneMove.
                orderPro[i].SprRenderer[j].sortingLayerName = "Move";
            }
        }
        // Turning off this plot's own colliders lets the point raycast in OnMouseDrag reach the
        // map tile beneath rather than the plot.
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].enabled = false;
        }
        // 2D trigger callbacks need a Rigidbody2D on one side. A kinematic body on Shadow reports
        // contacts while the transform is moved by hand, and DoneMove destroys it.
        rgb2D = Shadow.AddComponent<Rigidbody2D>();
        rgb2D.bodyType = RigidbodyType2D.Kinematic;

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
        // Sorting order is recomputed for the dropped spot, and OnMouseUp calls Order again if it
        // sends the plot back.
        Order();
        Destroy(rgb2D);
    }
    void OnMouseDown()
    {
        // The starting position is kept so that a drop onto an overlap can return the plot here.
        oldPos = this.transform.position;
        camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        ColorS(0.3f, 0.3f, 0.3f, 1);
        onDrag = waitDrag();
        StartCoroutine(onDrag);
    }

    /// <summary>
    /// Long-press timer: after 0.1 s the time-move indicator appears half a unit above the press
    /// point. After another 0.55 s the pointer must still be within 0.2 world units of the press
    /// for the move to start. A pan of 0.2 or more before then is stopped by OnMouseDrag.
    /// </summary>
    IEnumerator waitDrag()
    {
        isRunIE = true;
        yield return new WaitForSeconds(0.1f);
        Vector3 target = new Vector3(camfirstPos.x, camfirstPos.y + 0.5f, 0);
        ManagerTool.ins.RegisterTimeMove(target);
        yield return new WaitForSeconds(0.55f);

        if (Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 0.2f)
        {
            // The camera is locked so the pointer moves the plot instead of the view. OnMouseUp
            // unlocks it before DoneMove.
            MainCamera.instance.lockCam();
            ManagerTool.ins.CloseTimeMove();
            ManagerTool.ins.DisableTool();
            ManagerShop.ins.CanelReview();
            ColorS(1.0f, 1.0f, 1.0f, 1);
            StartMove();
        }
    }
    void OnMouseDrag()
    {

        if (!dragging)
        {
            // A pan of 0.2 units or more while the timer runs cancels the hold, restores the tint
            // and closes the indicator.
            if (Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) >= 0.2f && isRunIE)
            {
                isRunIE = false;
                StopCoroutine(onDrag);
                ColorS(1.0f, 1.0f, 1.0f, 1);
                ManagerTool.ins.CloseTimeMove();
            }
        }
        else if (dragging)
        {
            Vector2 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero direction makes this a point query. The plot snaps to the position of the
            // Maps object under the pointer, so it moves in that object's steps and stays put over
            // anything else.
            RaycastHit2D hit = Physics2D.Raycast(mouse, Vector2.zero);
            if (hit.transform != null && hit.transform.tag == "Maps")
            {
                Vector2 pos = hit.transform.position;
                this.transform.position = pos;
            }
        }
    }
    void OnMouseUp()
    {
        // The flag is read before it is cleared, because only a release while the hold timer is
        // running can count as a tap.
        bool tap = isRunIE;
        if (isRunIE)
        {
            isRunIE = false;
            StopCoroutine(onDrag);
            ManagerTool.ins.CloseTimeMove();
        }

        if (!dragging)
        {
            ColorS(1.0f, 1.0f, 1.0f, 1);
            // A release within 0.2 units of the press counts as a tap, unless a pan cancelled the
            // hold: the camera brings the ground back under the pointer.
            if (tap && Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 0.2f)
            {
                string nameSeed = Application.systemLanguage == SystemLanguage.Vietnamese ? ManagerData.ins.seeds.Data[idSeed].inforSeeds.nameVNS : ManagerData.ins.seeds.Data[idSeed].inforSeeds.nameENG;
                Vector2 Target1 = new Vector2(this.transform.position.x, this.transform.position.y - 0.2f);
                Vector2 Target = this.transform.position;
                // The shop mode decides the action: 0 acts on the crop, 1 guides back and 2
                // removes the plot.
                switch (ManagerShop.ins.status)
                {
                    case 0:
                        ManagerTool.ins.DisableTool();
                        ManagerShop.ins.CanelReview();
                        // Crop state: 0 (empty) opens the crop tools, 1 (growing) shows the clock,
                        // and 2 (ready) harvests, pays the seed's price and experience and empties
                        // the plot.
                        switch (status)
                        {
                            case 0:
                                ManagerAudio.ins.PlayAudio(Audio.Click);
                                ManagerTool.ins.OpenToolCrops(Target);
                                break;
                            case 1:
                                ManagerAudio.ins.PlayAudio(Audio.Click);
                                ManagerTool.ins.RegisterShowClock(0, 0, 0, idSeri, nameSeed, Target1);
                                ManagerTool.ins.ShowClockCrop(timeLive, totalTime);
                                break;
                            case 2:
                                // The reset is saved at once, so the plot accepts the next seed
                                // drop and reloads as empty.
                                status = 0;
                                PlayerPrefs.SetInt("StatusField" + idField + "" + idSeri, status);
                                sprCrop.sprite = null;
                                ManagerAudio.ins.PlayAudio(Audio.Harvest);
                                int coinE = ManagerData.ins.seeds.Data[idSeed].inforItems.price;
                                int expE = ManagerData.ins.seeds.Data[idSeed].inforItems.experience;
                                ManagerTool.ins.RegisterExperienceCoin(coinE, expE, Target);
                                break;
                        }
                        break;
                    case 1:
                        ManagerShop.ins.GuideBack();
                        break;
                    case 2:
                        // Every key of this serial is deleted. ManagerCrop's reload then skips it,
                        // and a later reuse of the serial starts from defaults in InitData.
                        PlayerPrefs.DeleteKey("StatusField" + idField + "" + idSeri);
                        PlayerPrefs.DeleteKey("PosFieldX" + idField + "" + idSeri);
                        PlayerPrefs.DeleteKey("PosFieldY" + idField + "" + idSeri);
                        PlayerPrefs.DeleteKey("PosFieldZ" + idField + "" + idSeri);
                        PlayerPrefs.DeleteKey("IdSeedField" + idField + "" + idSeri);
                        PlayerPrefs.DeleteKey("TimeLiveField" + idField + "" + idSeri);
                        PlayerPrefs.DeleteKey("TimeLastField" + idField + "" + idSeri);
                        ManagerCrop.ins.RegisterDeleteField(idField, idSeri, this.gameObject);
                        break;
                }
            }
        }
        else if (dragging)
        {
            MainCamera.instance.unlockCam();
            DoneMove();
            // Without an overlap the new spot is saved. Otherwise the plot returns to oldPos, and
            // the flag and counter are cleared here because Overlap and UnOverlap count only while
            // dragging.
            if (!overlap)
            {
                PlayerPrefs.SetFloat("PosFieldX" + idField + "" + idSeri, this.transform.position.x);
                PlayerPrefs.SetFloat("PosFieldY" + idField + "" + idSeri, this.transform.position.y);
                PlayerPrefs.SetFloat("PosFieldZ" + idField + "" + idSeri, this.transform.position.z);
            }
            else if (overlap)
            {
                overlap = false;
                coutTrigger = 0;
                this.transform.position = oldPos;
                Order();
                ColorS(1.0f, 1.0f, 1.0f, 1);

            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {


        // Only an empty plot accepts a seed. The seed id comes from ManagerTool, and its purchase
        // price is checked before anything changes.
        if (collision.tag == "Seeds" && status == 0)
        {
            int idS = ManagerTool.ins.idSeed;

            int price = ManagerData.ins.seeds.Data[idS].inforSeeds.purchase;

            if (!ManagerCoin.ins.CheckCoin(price))
            {
                string StrNotification = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn không đủ coin để mua hạt giống" : "You dont enough coin to buy seed";
                Notification.ins.Below(StrNotification);
            }
            else if (ManagerCoin.ins.CheckCoin(price))
            {
                // Status, seed, remaining time and a timestamp are saved together, so InitData can
                // later subtract the time spent away.
                status = 1;
                PlayerPrefs.SetInt("StatusField" + idField + "" + idSeri, status);
                idSeed = idS;
                PlayerPrefs.SetInt("IdSeedField" + idField + "" + idSeri, idSeed);
                ManagerCoin.ins.MinusCoin(price);
                ManagerTool.ins.collidered = true;
                ManagerAudio.ins.PlayAudio(Audio.Plant);
                Vector3 target = this.transform.position;
                Sprite crop = ManagerData.ins.seeds.Data[idSeed].inforSeeds.iconStore;
                ManagerTool.ins.RegisterEatOne(1, crop, target);
                sprCrop.sprite = ManagerData.ins.seeds.Data[idSeed].inforSeeds.crop1;
                timeLive = ManagerData.ins.seeds.Data[idSeed].inforSeeds.time;
                PlayerPrefs.SetInt("TimeLiveField" + idField + "" + idSeri, timeLive);
                PlayerPrefs.SetInt("TimeLastField" + idField + "" + idSeri, ManagerGame.ins.RealTime());
                totalTime = ManagerData.ins.seeds.Data[idSeed].inforSeeds.time;
                IETimeLive = countTime();
                StartCoroutine(IETimeLive);

            }
        }
    }
    public void Overlap()
    {
        if (dragging)
        {
            coutTrigger++;
            // Only the first overlap tints the plot red, and only the return to zero clears it, so
            // several Foot colliders touching at once leave the tint steady.
            if (coutTrigger == 1)
            {
                overlap = true;
                ColorS(1f, 0.49803922f, 0.49803922f, 1);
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
                ColorS(1.0f, 1.0f, 1.0f, 1);
            }
        }
    }
    /// <summary>
    /// Each run waits one second, counts down and saves the remaining time with a fresh timestamp,
    /// then starts a new copy of itself while time remains. Stages change on exact matches: with
    /// totalTime 10 they come at 7 (30 / 4 in integer division) and 2 seconds left, and the crop is
    /// ready at 0.
    /// </summary>
    IEnumerator countTime()
    {
        yield return new WaitForSeconds(1f);
        timeLive--;
        PlayerPrefs.SetInt("TimeLiveField" + idField + "" + idSeri, timeLive);
        PlayerPrefs.SetInt("TimeLastField" + idField + "" + idSeri, ManagerGame.ins.RealTime());
        if (timeLive > 0)
        {
            if (timeLive == totalTime * 3 / 4)
            {
                ManagerAudio.ins.PlayAudio(Audio.Magic);
                ManagerTool.ins.RegisterTreeGrow(transform.position);
                sprCrop.sprite = ManagerData.ins.seeds.Data[idSeed].inforSeeds.crop2;
            }
            else if (timeLive == totalTime / 4)
            {
                ManagerAudio.ins.PlayAudio(Audio.Magic);
                ManagerTool.ins.RegisterTreeGrow(transform.position);
                sprCrop.sprite = ManagerData.ins.seeds.Data[idSeed].inforSeeds.crop3;
            }
            IETimeLive = countTime();
            StartCoroutine(IETimeLive);
        }
        else if (timeLive <= 0)
        {
            status = 2;
            PlayerPrefs.SetInt("StatusField" + idField + "" + idSeri, status);
            ManagerAudio.ins.PlayAudio(Audio.Magic);
            ManagerTool.ins.RegisterTreeGrow(transform.position);
            sprCrop.sprite = ManagerData.ins.seeds.Data[idSeed].inforSeeds.crop4;
        }
        // The open clock panel is refreshed only when it is showing this plot's serial.
        if (ManagerTool.ins.detailClock.CheckShow && ManagerTool.ins.detailClock.CheckStype[0] && ManagerTool.ins.detailClock.IdShow == idSeri)
        {
            ManagerTool.ins.ShowClockCrop(timeLive, totalTime);
        }
    }

    private void InitData()
    {
        // A missing status key means a new plot. The current defaults and position are written so
        // that the keys exist for later reads.
        if (!PlayerPrefs.HasKey("StatusField" + idField + "" + idSeri))
        {
            PlayerPrefs.SetInt("StatusField" + idField + "" + idSeri, status);
            PlayerPrefs.SetFloat("PosFieldX" + idField + "" + idSeri, this.transform.position.x);
            PlayerPrefs.SetFloat("PosFieldY" + idField + "" + idSeri, this.transform.position.y);
            PlayerPrefs.SetFloat("PosFieldZ" + idField + "" + idSeri, this.transform.position.z);
            PlayerPrefs.SetInt("IdSeedField" + idField + "" + idSeri, idSeed);
            PlayerPrefs.SetInt("TimeLiveField" + idField + "" + idSeri, timeLive);
            PlayerPrefs.SetInt("TimeLastField" + idField + "" + idSeri, ManagerGame.ins.RealTime());
        }
        else if (PlayerPrefs.HasKey("StatusField" + idField + "" + idSeri))
        {
            status = PlayerPrefs.GetInt("StatusField" + idField + "" + idSeri);
            if (status == 1)
            {
                idSeed = PlayerPrefs.GetInt("IdSeedField" + idField + "" + idSeri);
                timeLive = PlayerPrefs.GetInt("TimeLiveField" + idField + "" + idSeri);
                int currentTime = ManagerGame.ins.RealTime();
                int lastTime = PlayerPrefs.GetInt("TimeLastField" + idField + "" + idSeri);
                // Time spent away is subtracted. For example, 80 seconds saved as left, 30 seconds
                // since the last save and a totalTime of 100 give 50, which lies between 25 and 75
                // and shows crop2.
                int sub = currentTime - lastTime;
                timeLive = timeLive - sub;
                totalTime = ManagerData.ins.seeds.Data[idSeed].inforSeeds.time;
                if (timeLive > 0)
                {
                    if (timeLive > totalTime * 3 / 4)
                    {
                        sprCrop.sprite = ManagerData.ins.seeds.Data[idSeed].inforSeeds.crop1;
                    }
                    else if (timeLive > totalTime / 4 && timeLive <= totalTime * 3 / 4)
                    {
                        sprCrop.sprite = ManagerData.ins.seeds.Data[idSeed].inforSeeds.crop2;
                    }
                    else if (timeLive <= totalTime / 4)
                    {
                        sprCrop.sprite = ManagerData.ins.seeds.Data[idSeed].inforSeeds.crop3;
                    }
                    IETimeLive = countTime();
                    StartCoroutine(IETimeLive);
                }
                else if (timeLive <= 0)
                {
                    // A crop that finished while away is shown as ready without starting the
                    // countdown.
                    status = 2;
                    sprCrop.sprite = ManagerData.ins.seeds.Data[idSeed].inforSeeds.crop4;
                }

            }
            else if (status == 2)
            {
                // A ready plot needs only its seed id to show the final sprite.
                idSeed = PlayerPrefs.GetInt("IdSeedField" + idField + "" + idSeri);
                sprCrop.sprite = ManagerData.ins.seeds.Data[idSeed].inforSeeds.crop4;
            }


        }
    }
}
