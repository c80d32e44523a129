/*
 * Controls one placed tree: its growth timer and sprites, tap actions, press-and-hold moving and
 * removal, with state saved in PlayerPrefs under keys built from idTree and idSeri. Status 0
 * counts down growth and status 1 waits for a tap. A tap then pays out rewards and sets status 2,
 * which counts down again before returning to 1. A press starts waitDrag: a short tap acts
 * according to ManagerShop's status, while holding still enters move mode, where the tree snaps to
 * Maps tiles and TreeFoot triggers flag overlaps. After a reload, timers resume by subtracting the
 * real time elapsed since the last saved tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tree : MonoBehaviour
{
    /// <summary>
    /// True from a press until the hold is cancelled or released; it stays true after waitDrag
    /// finishes, and OnMouseUp reads it as the tap flag.
    /// </summary>
    bool isIEDrag = false;
    bool dragging = false;
    public int idSeri;
    bool overlap = false;
    int status = 0;
    /// <summary>
    /// Seconds left on the current countdown; totalTime is its full length and sets the sprite
    /// thresholds.
    /// </summary>
    int timeLive = 0;
    int totalTime = 0;
    /// <summary>
    /// Number of Foot triggers touching while dragging; overlap is true while this count is above
    /// zero.
    /// </summary>
    int coutTrigger = 0;
    Vector3 oldPos;
    Vector3 camfirstPos;
    /// <summary>
    /// These handles let the running coroutines be stopped; IETimeLive is replaced on every tick.
    /// </summary>
    IEnumerator IEDrag = null;
    IEnumerator IETimeLive = null;
    Rigidbody2D rgb2D;
    [SerializeField] int idTree;
    [SerializeField] OrderPro[] sprTree;
    [SerializeField] Collider2D[] collider2Ds;

    void Start()
    {
        SetOrder();
        InitData();
    }
    public void SetOrder()
    {
        // Lower positions get higher sorting orders so nearer trees draw on top, e.g. y = 1.5
        // gives -150 and y = -2 gives 200, plus each group's own offset. The cast truncates toward
        // zero.
        int order = (int)(transform.position.y * -100);
        for (int i = 0; i < sprTree.Length; i++)
        {
            for (int k = 0; k < sprTree[i].SprRenderer.Length; k++)
            {
                sprTree[i].SprRenderer[k].sortingOrder = order + sprTree[i].order;
            }
        }
    }
    /// <summary>
    /// Tints every renderer: 0.3 grey while pressed, reddish while overlapping, white otherwise.
    /// </summary>
    private void ColorS(float r, float g, float b, float a)
    {
        for (int i = 0; i < sprTree.Length; i++)
        {
            for (int k = 0; k < sprTree[i].SprRenderer.Length; k++)
            {
                sprTree[i].SprRenderer[k].color = new Color(r, g, b, a);
            }
        }
    }
    public void StartMove()
    {
        dragging = true;
        for (int i = 0; i < sprTree.Length; i++)
        {
            for (int k = 0; k < sprTree[i].SprRenderer.Length; k++)
            {
                // The Move layer lifts the tree above others while it is carried.
                sprTree[i].SprRenderer[k].sortingLayerName = "Move";
            }
        }
        // The tree's own colliders are turned off so the drag raycast hits the map under the
        // pointer rather than this tree.
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].enabled = false;
        }
        // A kinematic body exists only during the move, because 2D trigger callbacks need a
        // Rigidbody2D on one side; DoneMove destroys it.
        rgb2D = gameObject.AddComponent<Rigidbody2D>();
        rgb2D.bodyType = RigidbodyType2D.Kinematic;
    }
    public void DoneMove()
    {
        dragging = false;
        for (int i = 0; i < sprTree.Length; i++)
        {
            for (int k = 0; k < sprTree[i].SprRenderer.Length; k++)
            {
                sprTree[i].SprRenderer[k].sortingLayerName = "Default";
            }
        }
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].enabled = true;
        }
        // The sorting order is recomputed for the new position.
        SetOrder();
        Destroy(rgb2D);
    }
    void OnMouseDown()
    {
        // oldPos lets a drop onto an overlap be undone; camfirstPos is the press point in world
        // space and is the reference for every 0.2-unit threshold.
        oldPos = transform.position;
        camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        ColorS(0.3f, 0.3f, 0.3f, 1);
        IEDrag = waitDrag();
        StartCoroutine(IEDrag);
    }
    IEnumerator waitDrag()
    {
        isIEDrag = true;
        // After 0.1 s the hold indicator appears just above the press point. After 0.55 s more, if
        // the pointer is still within 0.2 units, the tree enters move mode, for a total hold of
        // 0.65 s.
        yield return new WaitForSeconds(0.1f);
        Vector3 target = new Vector3(camfirstPos.x, camfirstPos.y + 0.2f, 0f);
        ManagerTool.ins.RegisterTimeMove(target);
        yield return new WaitForSeconds(0.55f);
        if (Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 0.2f)
        {
            // The camera is locked and other tools and shop previews are closed so the drag moves
            // only this tree.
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
        if (dragging == true)
        {
            Vector2 newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-direction ray returns the collider at the point. The tree jumps to the centre
            // of the Maps object hit, so it moves in tile steps and stays put over anything else.
            RaycastHit2D hits = Physics2D.Raycast(newPos, Vector2.zero);
            if (hits.transform != null && hits.transform.tag == "Maps")
            {
                Vector2 newPoss = hits.transform.position;
                transform.position = newPoss;
            }
        }
        else if (dragging == false && Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.2f)
        {
            // Before move mode, moving more than 0.2 units cancels the hold so the gesture acts as
            // a pan; the hold cannot resume until a new press.
            if (isIEDrag == true)
            {
                isIEDrag = false;
                StopCoroutine(IEDrag);
                ColorS(1, 1, 1, 1);
                ManagerTool.ins.CloseTimeMove();
            }
        }
    }
    void OnMouseUp()
    {
        // Captured before isIEDrag is cleared, so it records whether the hold was still pending at
        // release.
        bool tap = isIEDrag;
        if (isIEDrag == true)
        {
            isIEDrag = false;
            StopCoroutine(IEDrag);
            ManagerTool.ins.CloseTimeMove();
        }

        if (dragging == false)
        {
            ManagerAudio.ins.PlayAudio(Audio.Click);
            ColorS(1, 1, 1, 1);
            // Same 0.2-unit threshold as the drag check: anything farther, or a pan that cancelled
            // the hold, is not a tap.
            if (tap && Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) <= 0.2f)
            {
                // The shop status picks the action: 0 shows info or harvests, 1 calls GuideBack,
                // and 2 removes this tree.
                switch (ManagerShop.ins.status)
                {
                    case 0:
                        ManagerTool.ins.DisableTool();
                        ManagerShop.ins.CanelReview();
                        //Tree
                        string nameProduct = Application.systemLanguage == SystemLanguage.Vietnamese ? ManagerData.ins.trees.Data[idTree].inforTrees.nameVNS : ManagerData.ins.trees.Data[idTree].inforTrees.nameENG;
                        Vector2 posNamePro = new Vector2(transform.position.x, transform.position.y);
                        switch (status)
                        {
                            // While growing or regrowing, shows the clock with remaining and total
                            // time.
                            case 0:
                                ManagerTool.ins.RegisterShowClock(2, 0, idTree, idSeri, nameProduct, posNamePro);
                                ManagerTool.ins.ShowClockTree(timeLive, totalTime);
                                break;
                            case 1:
                                //Chuyen sang cho thu hoach
                                status = 2;
                                PlayerPrefs.SetInt("StatusTree" + idTree + "" + idSeri, status);
                                // Harvest pays rewards over several frames while the countdown
                                // restarts at full time. The restart is saved with the current
                                // real time so a reload can subtract elapsed time.
                                StartCoroutine(Harvest());
                                sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop5;

                                //Reset Time dem nguoc
                                timeLive = ManagerData.ins.trees.Data[idTree].inforTrees.time;
                                PlayerPrefs.SetInt("TimeLiveTree" + idTree + "" + idSeri, timeLive);
                                PlayerPrefs.SetInt("TimeLastTree" + idTree + "" + idSeri, ManagerGame.ins.RealTime());
                                IETimeLive = TimeLive();
                                StartCoroutine(IETimeLive);
                                break;
                            case 2:
                                ManagerTool.ins.RegisterShowClock(2, 0, idTree, idSeri, nameProduct, posNamePro);
                                ManagerTool.ins.ShowClockTree(timeLive, totalTime);
                                break;
                        }
                        break;
                    case 1:
                        ManagerShop.ins.GuideBack();
                        break;
                    case 2:
                        // Only statuses 0 and 2 have a running countdown; status 1 has none to
                        // stop.
                        if (status == 0 || status == 2)
                        {
                            StopCoroutine(IETimeLive);
                        }
                        // Removing StatusTree makes ManagerTree skip this serial on load and lets
                        // a reused serial start fresh through InitData.
                        PlayerPrefs.DeleteKey("StatusTree" + idTree + "" + idSeri);
                        PlayerPrefs.DeleteKey("TimeLiveTree" + idTree + "" + idSeri);
                        PlayerPrefs.DeleteKey("TimeLastTree" + idTree + "" + idSeri);
                        PlayerPrefs.DeleteKey("PosTreeX" + idTree + "" + idSeri);
                        PlayerPrefs.DeleteKey("PosTreeY" + idTree + "" + idSeri);
                        PlayerPrefs.DeleteKey("PosTreeZ" + idTree + "" + idSeri);
                        ManagerTree.ins.RegisterDeleteTree(idTree, idSeri, gameObject);
                        break;
                }
            }
        }
        else if (dragging == true)
        {
            MainCamera.instance.unlockCam();
            DoneMove();
            // A clear drop saves the new position. An overlapping drop returns the tree to oldPos
            // and resets the counter here, since UnOverlap ignores exits once dragging is false.
            if (overlap == false)
            {
                PlayerPrefs.SetFloat("PosTreeX" + idTree + "" + idSeri, transform.position.x);
                PlayerPrefs.SetFloat("PosTreeY" + idTree + "" + idSeri, transform.position.y);
                PlayerPrefs.SetFloat("PosTreeZ" + idTree + "" + idSeri, transform.position.z);
            }
            else if (overlap == true)
            {
                overlap = false;
                coutTrigger = 0;
                transform.position = oldPos;
                SetOrder();
                ColorS(1, 1, 1, 1);
            }
        }

    }
    public void Overlap()
    {
        if (dragging == true)
        {
            // Only the first contact tints red; e.g. two Foot triggers need two exits before the
            // tint clears.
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
        if (dragging == true)
        {
            coutTrigger--;
            if (coutTrigger == 0)
            {
                overlap = false;
                ColorS(1, 1, 1, 1);
            }
        }
    }
    IEnumerator TimeLive()
    {
        // Each one-second tick saves the remaining time and the current real time, then starts a
        // fresh coroutine for the next tick and stores it in IETimeLive, so removal stops the live
        // one.
        yield return new WaitForSeconds(1.0f);
        timeLive--;
        PlayerPrefs.SetInt("TimeLiveTree" + idTree + "" + idSeri, timeLive);
        PlayerPrefs.SetInt("TimeLastTree" + idTree + "" + idSeri, ManagerGame.ins.RealTime());
        if (timeLive > 0)
        {
            if (status == 0)
            {
                // Sprites change only on exact matches, e.g. with totalTime 90, crop2 appears at
                // 60 and crop3 at 30, or crop6 at 45 while regrowing. A restored timer gets its
                // sprite from InitData instead.
                if (timeLive == (totalTime * 2) / 3)
                {
                    sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop2;
                }
                else if (timeLive == totalTime / 3)
                {
                    sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop3;
                }
            }
            else if (status == 2)
            {
                if (timeLive == totalTime / 2)
                {
                    sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop6;
                }
            }
            IETimeLive = TimeLive();
            StartCoroutine(IETimeLive);
        }
        else if (timeLive <= 0)
        {
            // At zero the tree becomes ready, is saved as status 1, and no further tick is
            // started.
            status = 1;
            PlayerPrefs.SetInt("StatusTree" + idTree + "" + idSeri, status);
            sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop4;
        }
        // Refreshes the open clock only when its index-2 flag, the index OnMouseUp passes to
        // RegisterShowClock, is set and the clock shows this exact tree.
        if (ManagerTool.ins.detailClock.CheckShow == true)
        {
            if (ManagerTool.ins.detailClock.CheckStype[2] == true)
            {
                if (ManagerTool.ins.detailClock.IdProduct == idTree && ManagerTool.ins.detailClock.IdShow == idSeri)
                {
                    ManagerTool.ins.ShowClockTree(timeLive, totalTime);
                }
            }
        }
    }
    IEnumerator Harvest()
    {
        // Values and position are read once. Each of the quantity rewards is registered 0.1 s
        // apart, e.g. quantity 3 finishes registering after about 0.2 s.
        int coin = ManagerData.ins.trees.Data[idTree].inforItems.price;
        int exp = ManagerData.ins.trees.Data[idTree].inforItems.experience;
        Vector3 destination = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        int quantity = ManagerData.ins.trees.Data[idTree].inforTrees.quantity;
        for (int i = 0; i < quantity; i++)
        {
            ManagerTool.ins.RegisterExperienceCoin(coin, exp, destination);
            yield return new WaitForSeconds(0.1f);
        }
    }

    private void InitData()
    {
        // No saved status means a fresh planting: the position and full timer are saved and
        // counting starts.
        if (!PlayerPrefs.HasKey("StatusTree" + idTree + "" + idSeri))
        {
            PlayerPrefs.SetInt("StatusTree" + idTree + "" + idSeri, status);
            PlayerPrefs.SetFloat("PosTreeX" + idTree + "" + idSeri, transform.position.x);
            PlayerPrefs.SetFloat("PosTreeY" + idTree + "" + idSeri, transform.position.y);
            PlayerPrefs.SetFloat("PosTreeZ" + idTree + "" + idSeri, transform.position.z);
            timeLive = ManagerData.ins.trees.Data[idTree].inforTrees.time;
            PlayerPrefs.SetInt("TimeLiveTree" + idTree + "" + idSeri, timeLive);
            PlayerPrefs.SetInt("TimeLastTree" + idTree + "" + idSeri, ManagerGame.ins.RealTime());
            totalTime = ManagerData.ins.trees.Data[idTree].inforTrees.time;
            IETimeLive = TimeLive();
            StartCoroutine(IETimeLive);
        }
        else if (PlayerPrefs.HasKey("StatusTree" + idTree + "" + idSeri))
        {
            //Khoi tao trang thai
            status = PlayerPrefs.GetInt("StatusTree" + idTree + "" + idSeri);
            totalTime = ManagerData.ins.trees.Data[idTree].inforTrees.time;
            if (status == 0)
            {
                //Cay dang phat trien
                timeLive = PlayerPrefs.GetInt("TimeLiveTree" + idTree + "" + idSeri);
                int currentTime = ManagerGame.ins.RealTime();
                int lastTime = PlayerPrefs.GetInt("TimeLastTree" + idTree + "" + idSeri);
                // Real time elapsed since the last saved tick is subtracted, e.g. a saved 50 with
                // RealTime now 20 higher leaves 30.
                int spend = currentTime - lastTime;
                timeLive = timeLive - spend;
                if (timeLive > 0)
                {
                    // Same thirds as TimeLive: above two thirds shows crop1, above one third
                    // crop2, otherwise crop3.
                    if (timeLive > ((totalTime * 2) / 3))
                    {
                        sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop1;
                    }
                    else if (timeLive > (totalTime / 3) && timeLive <= (totalTime * 2) / 3)
                    {
                        sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop2;
                    }
                    else if (timeLive <= totalTime / 3)
                    {
                        sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop3;
                    }
                    IETimeLive = TimeLive();
                    StartCoroutine(IETimeLive);
                }
                else if (timeLive <= 0)
                {
                    // Finished while away, so the tree is ready in memory only; a later load
                    // reaches the same result because the saved timer and tick time stay
                    // unchanged.
                    status = 1;
                    sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop4;
                }
            }
            else if (status == 1)
            {
                sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop4;
            }
            else if (status == 2)
            {
                timeLive = PlayerPrefs.GetInt("TimeLiveTree" + idTree + "" + idSeri);
                int currentTime = ManagerGame.ins.RealTime();
                int lastTime = PlayerPrefs.GetInt("TimeLastTree" + idTree + "" + idSeri);
                int spend = currentTime - lastTime;
                timeLive = timeLive - spend;
                if (timeLive > 0)
                {
                    // Regrowth uses halves: crop5 above half, crop6 at or below.
                    if (timeLive > (totalTime / 2))
                    {
                        sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop5;
                    }
                    else if (timeLive <= (totalTime / 2))
                    {
                        sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop6;

                    }
                    IETimeLive = TimeLive();
                    StartCoroutine(IETimeLive);
                }
                else if (timeLive <= 0)
                {
                    status = 1;
                    sprTree[0].SprRenderer[0].sprite = ManagerData.ins.trees.Data[idTree].inforTrees.crop4;
                }
            }
        }
    }
}
