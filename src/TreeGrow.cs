using System.Collections;
using UnityEngine;

/// <summary>
/// Sorts the particles by y like placed items, then destroys the object after timeDestroy seconds.
/// </summary>
public class TreeGrow : MonoBehaviour
{
    [SerializeField]
    private float timeDestroy;
    [SerializeField]
    private ParticleSystemRenderer PTCRenderer;

    void Start()
    {
        int tempVar = (int)(transform.position.y * -100f);
        PTCRenderer.sortingOrder = tempVar;
        StartCoroutine(DestroyMySeft());
    }
    IEnumerator DestroyMySeft()
    {
        yield return new WaitForSeconds(timeDestroy);
        Destroy(gameObject);
    }
}
