/*
 * Forwards trigger contacts with Foot-tagged colliders to the linked Review: entering calls
 * Overlap and leaving calls UnOverlap, which keep its overlap count.
 */
using UnityEngine;

public class ReviewFoot : MonoBehaviour
{
    [SerializeField]
    private Review review;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Foot")
        {
            review.Overlap();
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Foot")
        {
            review.UnOverlap();
        }
    }
}
