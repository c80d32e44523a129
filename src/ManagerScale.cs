/*
 * Each time the object is enabled, it is scaled by the main camera's orthographic size relative to
 * 3.84; a size of 7.68 doubles the Awake scale.
 */
using UnityEngine;
public class ManagerScale : MonoBehaviour
{
    Vector3 sizeDefault;

    float sizeCamDefault = 3.84f;

    private void Awake()
    {
        sizeDefault = transform.localScale;
    }

    private void OnEnable()
    {
        float scale = Camera.main.orthographicSize / sizeCamDefault;
        transform.localScale = sizeDefault * scale;
    }
}
