/*
 * Plays a short-lived particle effect whose sorting order follows the y * -100 rule, so y = 2
 * gives -200. The object destroys itself timeDestroy seconds after Start.
 */
using System.Collections;
using UnityEngine;

public class TreeGrow : MonoBehaviour
{
    [SerializeField]
    private float timeDestroy;
    [SerializeField]
    private ParticleSystemRenderer PTCRenderer;

    void Start()
    {
        PTCRenderer.sortingOrder = (int)(transform.position.y * -100f);
        StartCoroutine(DestroyMySeft());
    }
    IEnumerator DestroyMySeft()
    {
        yield return new WaitForSeconds(timeDestroy);
        Destroy(gameObject);
    }
}
