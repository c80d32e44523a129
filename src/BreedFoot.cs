/*
 * Forwards contacts with colliders tagged Foot to the linked Breed, which counts them as overlaps
 * only while it is being moved.
 */
using UnityEngine;

public class BreedFoot : MonoBehaviour
{
    [SerializeField] Breed breed;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Foot")
        {
            breed.Overlap();
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Foot")
        {
            breed.UnOverlap();
        }
    }
}
