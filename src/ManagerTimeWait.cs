/*
 * Holds an Image reference for other code to update.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerTimeWait : MonoBehaviour
{
    public Image content;
}
