/*
 * Drives a tree object whose sprites take a sorting order from their height and that the player
 * can remove. A press dims every sprite, and the press counts as a drag once the pointer moves
 * more than 0.2 world units. A release without a drag plays a click and acts on
 * ManagerShop.ins.status; only status 2 removes the tree. Removal is saved as 1 under "StatusWild"
 * plus idWild, and on later loads InitData reads that key and destroys the tree again.
 */
using UnityEngine;

public class ForsestTree : MonoBehaviour
{
    int status;
    bool dragging;
    Vector3 oldPos;
    Vector3 camfirstPos;
    [SerializeField]
    int idWild;
    [SerializeField]
    OrderPro[] sprWild;
    void Start()
    {
        InitData();
        SetOrder();
    }

    public void SetOrder()
    {
        // Lower objects get higher orders and draw in front: y = 1.5 gives -150 and y = -2 gives
        // 200. Each group's own order is then added as an offset. The cast truncates toward zero,
        // so y = 0.004 gives 0.
        int order = (int)(transform.position.y * -100);

        for (int i = 0; i < sprWild.Length; i++)
        {
            for (int j = 0; j < sprWild[i].SprRenderer.Length; j++)
            {
                sprWild[i].SprRenderer[j].sortingOrder = order + sprWild[i].order;
            }
        }
    }
    private void ColorS(float r, float g, float b, float a)
    {
        for (int i = 0; i < sprWild.Length; i++)
        {
            for (int j = 0; j < sprWild[i].SprRenderer.Length; j++)
            {
                sprWild[i].SprRenderer[j].color = new Color(r, g, b, a);
            }
        }

    }

    void OnMouseDown()
    {
        oldPos = transform.position;
        camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Sprites stay at 30% brightness while held, and go back to full brightness when a drag
        // starts or a click is released.
        ColorS(0.3f, 0.3f, 0.3f, 1);
    }
    void OnMouseDrag()
    {
        // Once set, dragging stays true until OnMouseUp clears it, so the threshold is tested only
        // once per press.
        if (!dragging && Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.2f)
        {
            dragging = true;
            ColorS(1, 1, 1, 1);
        }

    }

    void OnMouseUp()
    {
        if (!dragging) // Khi Click
        {
            ManagerAudio.ins.PlayAudio(Audio.Click);
            ColorS(1, 1, 1, 1);
            // The distance is checked again at release. A pointer that ended more than 0.2 units
            // away triggers no action, even when no drag frame set the flag.
            if (Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) <= 0.2f)
            {
                switch (ManagerShop.ins.status)
                {
                    case 0:
                        ManagerTool.ins.DisableTool();
                        ManagerShop.ins.CanelReview();
                        string NotifySwitchMode = Application.systemLanguage == SystemLanguage.Vietnamese ? "Chuyển sang chế độ xe dọn để loại bỏ cây rừng!" : "Switch to car mode to remove the trees!";
                        Notification.ins.Below(NotifySwitchMode);
                        break;
                    case 1:
                        ManagerShop.ins.GuideBack();
                        break;
                    case 2:
                        // Saving 1 here makes InitData destroy this tree on every later load.
                        status = 1;
                        PlayerPrefs.SetInt("StatusWild" + idWild, status);
                        Destroy(this.gameObject);
                        break;

                }
            }


        }
        else
        if (dragging)
        {
            dragging = false;
        }
    }
    private void InitData()
    {

        // On first run the key is written as 0, so it exists from then on.
        if (!PlayerPrefs.HasKey("StatusWild" + idWild))
        {
            status = 0;
            PlayerPrefs.SetInt("StatusWild" + idWild, status);

        }
        else
            if (PlayerPrefs.HasKey("StatusWild" + idWild))
        {
            status = PlayerPrefs.GetInt("StatusWild" + idWild);
            if (status == 1) Destroy(this.gameObject);

        }
    }


}
