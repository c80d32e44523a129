/*
 * Passes trigger contacts from colliders tagged Foot to the linked Decorate, calling Overlap on
 * entry and UnOverlap on exit.
 */
using UnityEngine;

public class DecorateFoot : MonoBehaviour
{
    [SerializeField]
    private Decorate decorate;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag=="Foot")
        {
            decorate.Overlap();
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Foot")
        {
            decorate.UnOverlap();
        }
    }
}
