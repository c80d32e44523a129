/*
 * Moves a cloud sideways at a fixed speed each frame and destroys it once its world x passes the
 * bound on the side it travels toward.
 */
using UnityEngine;
public class Cloud : MonoBehaviour
{
    private Vector3 VectorDirection;
    private float minX = -40f;
    private float maxX = 41f;
    [SerializeField]
    private float speed;
    [SerializeField]
    private Direction direction;
    void Start()
    {
        VectorDirection = direction == Direction.left ? Vector3.left : Vector3.right;
    }
    void Update()
    {
        // Speed is in units per second; Translate moves in local space while the bound checks
        // below read world x.
        transform.Translate(VectorDirection * speed * Time.deltaTime);
        if (direction == Direction.left)
        {
            if(transform.position.x < minX)
            {
                Destroy(gameObject);
            }
        }
        else if (direction == Direction.right)
        {
            if (transform.position.x > maxX)
            {
                Destroy(gameObject);
            }
        }
    }
}
