/*
 * Manages one placed cage: its draw order, press-and-hold relocation on the map, purchase of
 * animals into its slots, and deletion from the shop, with state kept in PlayerPrefs keys made of
 * idBreed and idSeri. A press darkens the cage and starts waitDrag; holding still for 0.65 seconds
 * switches to move mode, where the parent object snaps to map tiles under the pointer and
 * BreedFoot reports contacts through Overlap and UnOverlap. Release either saves the new position
 * or, when overlapping, returns the cage to oldPos. A quick tap instead opens tools or, in shop
 * mode 2, deletes the cage and the saved data of its animals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class Breed : MonoBehaviour
{
    /// <summary>
    /// Set while the moved cage touches another foot; decides on release whether the new position
    /// is kept.
    /// </summary>
    [HideInInspector] public bool overlap;
    /// <summary>
    /// Assigned by ManagerBreed right after Instantiate, before Start runs, so InitData reads the
    /// keys of the right cage.
    /// </summary>
    public int idSeri;
    [SerializeField] private int idBreed;
    [SerializeField] private SpriteRenderer houseRenderer;
    [SerializeField] private SpriteRenderer crossbarRenderer;
    [SerializeField] private Collider2D[] collider2Ds;
    [SerializeField] private Renderer[] ren;
    [SerializeField] private SkeletonAnimation[] skeletonAni;
    [SerializeField] private GameObject[] Animal;
    private bool isRunIE = false;
    private bool dragging = false;
    /// <summary>
    /// 0 while animal slots remain to be filled, 1 once all amountPet slots are bought; saved under
    /// StatusBreed.
    /// </summary>
    private int status = 0;
    /// <summary>
    /// Bought animals; the next slot to show is Animal[numberAnimal].
    /// </summary>
    private int numberAnimal = 0;
    /// <summary>
    /// Count of foot contacts during a move, so touching two neighbours and leaving one still
    /// counts as overlapping.
    /// </summary>
    private int coutTrigger = 0;
    private Vector3 oldPos;
    private Vector3 camfirstPos;
    private IEnumerator onDrag;
    private Rigidbody2D rgb2D;

    void Start()
    {
        SetOrder();
        InitData();
    }
    void SetOrder()
    {
        // Lower cages draw in front: y = 1.5 gives order -150, animals -149, -148, -147 for three
        // slots, and the crossbar -146, above all animals. ren is indexed up to Animal.Length, so
        // it needs at least as many entries.
        int orderInLayer = (int)(transform.position.y * -100);
        houseRenderer.sortingOrder = orderInLayer;
        crossbarRenderer.sortingOrder = orderInLayer + Animal.Length + 1;
        for (int i = 0; i < Animal.Length; i++)
        {
            ren[i].sortingOrder = orderInLayer + i + 1;
        }
    }
    void ColorS(float r, float g, float b, float a)
    {
        houseRenderer.color = new Color(r, g, b, a);
        crossbarRenderer.color = new Color(r, g, b, a);
        // Skeletons that are not built yet are skipped.
        for (int i = 0; i < skeletonAni.Length; i++)
        {
            if (skeletonAni[i].skeleton != null)
            {
                skeletonAni[i].skeleton.SetColor(new Color(r, g, b, a));
            }
        }
    }
    void StartMove()
    {
        dragging = true;
        // The Move sorting layer keeps the dragged cage above the others; DoneMove returns
        // everything to Default and recomputes the order.
        houseRenderer.sortingLayerName = "Move";
        crossbarRenderer.sortingLayerName = "Move";
        for (int i = 0; i < Animal.Length; i++)
        {
            ren[i].sortingLayerName = "Move";
        }
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].enabled = false;
        }
        // Unity sends 2D trigger messages only when one side has a Rigidbody2D; a kinematic one
        // lets foot contacts report during the move without forces pushing the cage. DoneMove
        // destroys it again.
        rgb2D = gameObject.AddComponent<Rigidbody2D>();
        rgb2D.bodyType = RigidbodyType2D.Kinematic;
    }
    void DoneMove()
    {
        dragging = false;
        houseRenderer.sortingLayerName = "Default";
        crossbarRenderer.sortingLayerName = "Default";
        for (int i = 0; i < Animal.Length; i++)
        {
            ren[i].sortingLayerName = "Default";
        }
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].enabled = true;
        }
        SetOrder();
        Destroy(rgb2D);
    }
    void OnMouseDown()
    {
        // The dark tint signals a press; it is cleared on release, when the pointer moves away, or
        // when move mode starts.
        ColorS(0.3f, 0.3f, 0.3f, 1f);
        oldPos = transform.position;
        camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        onDrag = waitDrag();
        StartCoroutine(onDrag);
    }
    IEnumerator waitDrag()
    {
        isRunIE = true;
        yield return new WaitForSeconds(0.1f);
        // After 0.1 s a hold indicator appears 0.3 units above the press point; after 0.55 s more,
        // a pointer still within 0.2 units starts move mode, locking the camera and closing the
        // other tools.
        Vector3 target = new Vector3(camfirstPos.x, camfirstPos.y + 0.3f, 0);
        ManagerTool.ins.RegisterTimeMove(target);
        yield return new WaitForSeconds(0.55f);
        if (Vector2.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 0.2f)
        {
            MainCamera.instance.lockCam();
            ManagerTool.ins.CloseTimeMove();
            ManagerTool.ins.DisableTool();
            ManagerShop.ins.CanelReview();
            ColorS(1f, 1f, 1f, 1f);
            StartMove();
        }
    }
    void OnMouseDrag()
    {
        if (dragging)
        {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);
            // A raycast with zero direction returns the collider under the pointer; only objects
            // tagged Maps move the cage, and the parent snaps to that object's position, so the
            // cage jumps from tile to tile.
            if (hit.transform != null && hit.transform.tag == "Maps")
            {
                Vector2 pointTouching = hit.transform.position;
                transform.parent.position = pointTouching;
            }
        }
        else if (!dragging && Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) >= 0.2f)
        {
            // Leaving the 0.2 radius before move mode starts cancels the pending hold and its
            // indicator.
            if (houseRenderer.color != Color.white)
            {
                ColorS(1f, 1f, 1f, 1f);
            }
            if (isRunIE)
            {
                isRunIE = false;
                StopCoroutine(onDrag);
                ManagerTool.ins.CloseTimeMove();
            }
        }
    }
    void OnMouseUp()
    {
        // tap is false when OnMouseDrag already cancelled the hold by moving away.
        bool tap = isRunIE;
        if (isRunIE)
        {
            isRunIE = false;
            StopCoroutine(onDrag);
            ManagerTool.ins.CloseTimeMove();
        }
        if (!dragging)
        {
            ColorS(1f, 1f, 1f, 1f);
            // A pan cancels the hold, and is no tap even though the ground follows the pointer.
            if (tap && Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 0.2f)
            {
                ManagerAudio.ins.PlayAudio(Audio.Click);
                ManagerTool.ins.DisableTool();
                ManagerShop.ins.CanelReview();
                // Shop mode 0 opens tools, the cage tool plus the animal tool while slots remain;
                // mode 1 defers to GuideBack; mode 2 deletes this cage.
                switch (ManagerShop.ins.status)
                {
                    case 0:
                        if (status == 0)
                        {
                            ManagerTool.ins.idBreed = idBreed;
                            ManagerTool.ins.idSeriBreed = idSeri;
                            Vector3 posToolCage = new Vector3(transform.position.x - 1.5f, transform.position.y + 1f, 0);
                            ManagerTool.ins.ShowToolCage(idBreed, posToolCage);
                            Vector3 posToolAnimal = new Vector3(transform.position.x + 1f, transform.position.y + 1f, 0);
                            ManagerTool.ins.ShowToolAnimal(idBreed, posToolAnimal);
                        }
                        else if (status == 1)
                        {
                            Vector3 posToolCage = new Vector3(transform.position.x - 1.5f, transform.position.y + 1f, 0);
                            ManagerTool.ins.ShowToolCage(idBreed, posToolCage);
                        }
                        break;
                    case 1:
                        ManagerShop.ins.GuideBack();
                        break;
                    case 2:
                        // Removes the cage keys and the keys of animals 0 to numberAnimal - 1
                        // before ManagerBreed records idSeri for reuse and destroys the parent
                        // object.
                        PlayerPrefs.DeleteKey("StatusBreed" + idBreed + "-" + idSeri);
                        PlayerPrefs.DeleteKey("PosBreedX" + idBreed + "-" + idSeri);
                        PlayerPrefs.DeleteKey("PosBreedY" + idBreed + "-" + idSeri);
                        PlayerPrefs.DeleteKey("PosBreedZ" + idBreed + "-" + idSeri);
                        PlayerPrefs.DeleteKey("NumberAnimal" + idBreed + "-" + idSeri);
                        for (int i = 0; i < numberAnimal; i++)
                        {
                            PlayerPrefs.DeleteKey("StatusAnimal" + idBreed + "-" + idSeri + "-" + i);
                            PlayerPrefs.DeleteKey("TimeLiveAnimal" + idBreed + "-" + idSeri + "-" + i);
                            PlayerPrefs.DeleteKey("TimeLastAnimal" + idBreed + "-" + idSeri + "-" + i);
                        }
                        ManagerBreed.ins.RegisterDeleteBreed(idBreed, idSeri, transform.parent.gameObject);
                        break;
                }
            }
        }
        else if (dragging)
        {
            MainCamera.instance.unlockCam();
            DoneMove();
            // A drop with no overlap saves the parent's position; an overlapping one resets the
            // counter and puts the parent back at oldPos, recorded on press.
            if (!overlap)
            {
                PlayerPrefs.SetFloat("PosBreedX" + idBreed + "-" + idSeri, transform.parent.position.x);
                PlayerPrefs.SetFloat("PosBreedY" + idBreed + "-" + idSeri, transform.parent.position.y);
                PlayerPrefs.SetFloat("PosBreedZ" + idBreed + "-" + idSeri, transform.parent.position.z);
            }
            else if (overlap)
            {
                overlap = false;
                coutTrigger = 0;
                transform.parent.position = oldPos;
                SetOrder();
                ColorS(1f, 1f, 1f, 1f);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // An animal tool over this cage shows the next empty slot as a preview, only when the
        // tool's breed matches, ManagerTool has this exact cage selected and slots remain.
        if (status == 0)
        {
            if (collision.tag == "Animal")
            {
                if (idBreed == ManagerTool.ins.idAnimal)
                {
                    if (idBreed == ManagerTool.ins.idBreed && idSeri == ManagerTool.ins.idSeriBreed)
                    {
                        if (numberAnimal < ManagerData.ins.cages.Data[idBreed].inforCage.amountPet)
                        {
                            Animal[numberAnimal].SetActive(true);
                        }
                    }
                }
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (status == 0)
        {
            if (collision.tag == "Animal")
            {
                if (idBreed == ManagerTool.ins.idAnimal)
                {
                    if (idBreed == ManagerTool.ins.idBreed && idSeri == ManagerTool.ins.idSeriBreed)
                    {
                        // Leaving while the tool is still dragged hides the preview; releasing the
                        // tool here buys the animal if coins allow, otherwise the preview is
                        // hidden and a message is shown.
                        if (ManagerTool.ins.dragging)
                        {
                            Animal[numberAnimal].SetActive(false);
                        }
                        else if (!ManagerTool.ins.dragging)
                        {
                            if (numberAnimal < ManagerData.ins.cages.Data[idBreed].inforCage.amountPet)
                            {
                                int priceAnimal = ManagerData.ins.cages.Data[idBreed].inforAnimal.purchase;
                                if (!ManagerCoin.ins.CheckCoin(priceAnimal))
                                {
                                    string notficationNotEnoughCoin =
                                        Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn không đủ coin!" : "You don't enough coin!";
                                    Notification.ins.Below(notficationNotEnoughCoin);
                                    Animal[numberAnimal].SetActive(false);
                                }
                                else if (ManagerCoin.ins.CheckCoin(priceAnimal))
                                {
                                    numberAnimal++;
                                    PlayerPrefs.SetInt("NumberAnimal" + idBreed + "-" + idSeri, numberAnimal);
                                    ManagerCoin.ins.MinusCoin(priceAnimal);
                                    // Example: amountPet 3 and numberAnimal 2; a purchase makes it
                                    // 3, sets status 1 and hides the animal tool, so later tool
                                    // drops are ignored.
                                    if (numberAnimal == ManagerData.ins.cages.Data[idBreed].inforCage.amountPet)
                                    {
                                        status = 1;
                                        PlayerPrefs.SetInt("StatusBreed" + idBreed + "-" + idSeri, status);
                                        ManagerTool.ins.HideToolAnimal();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    public void Overlap()
    {
        // Counted only during a move; the first contact tints the cage red, and the count
        // returning to 0 restores white.
        if (dragging)
        {
            coutTrigger++;
            if (coutTrigger == 1)
            {
                overlap = true;
                ColorS(1f, 0.49803922f, 0.49803922f, 1f);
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
                ColorS(1f, 1f, 1f, 1f);
            }
        }
    }
    void InitData()
    {
        // First run saves the default status, the parent position and zero animals; later runs
        // reactivate the first numberAnimal slots.
        if (!PlayerPrefs.HasKey("StatusBreed" + idBreed + "-" + idSeri))
        {
            PlayerPrefs.SetInt("StatusBreed" + idBreed + "-" + idSeri, status);
            PlayerPrefs.SetFloat("PosBreedX" + idBreed + "-" + idSeri, transform.parent.position.x);
            PlayerPrefs.SetFloat("PosBreedY" + idBreed + "-" + idSeri, transform.parent.position.y);
            PlayerPrefs.SetFloat("PosBreedZ" + idBreed + "-" + idSeri, transform.parent.position.z);
            PlayerPrefs.SetInt("NumberAnimal" + idBreed + "-" + idSeri, numberAnimal);
        }
        else if (PlayerPrefs.HasKey("StatusBreed" + idBreed + "-" + idSeri))
        {
            status = PlayerPrefs.GetInt("StatusBreed" + idBreed + "-" + idSeri);
            numberAnimal = PlayerPrefs.GetInt("NumberAnimal" + idBreed + "-" + idSeri);
            for (int i = 0; i < numberAnimal; i++)
            {
                Animal[i].SetActive(true);
            }
        }
    }
}
