/*
 * Forwards 2D trigger enter and exit events from colliders tagged "Foot" to the linked Tree, which
 * counts them to flag overlaps.
 */
using UnityEngine;

public class TreeFoot : MonoBehaviour
{
    [SerializeField] Tree tree;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Foot")
        {
            tree.Overlap();
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Foot")
        {
            tree.UnOverlap();
        }
    }
}
