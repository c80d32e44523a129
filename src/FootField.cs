/*
 * Forwards colliders tagged Foot entering and leaving to its Field's Overlap and UnOverlap, which
 * count overlaps during a move.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FootField : MonoBehaviour {
    [SerializeField]
    private Field fiel;
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Foot")
        {
            fiel.Overlap();
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Foot")
        {
            fiel.UnOverlap();
        }
    }
}
