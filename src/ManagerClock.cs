/*
 * Holds a Text and an Image reference for other code to fill.
 */
using UnityEngine;
using UnityEngine.UI;
using PeldaDor;

public class ManagerClock : MonoBehaviour
{
    public Text timeLive;
    public Image fillTime;
}
