/*
 * Exposes the Seeds, Fields, Trees, Cages, Foods and Decorates objects through the static ins;
 * later duplicates destroy themselves.
 */
using UnityEngine;
using PeldaDor;

public class ManagerData : MonoBehaviour
{
    public static ManagerData ins = null;

    public Seeds seeds;
    public Fields fields;
    public Trees trees;
    public Cages cages;
    public Foods foods;
    public Decorates decorates;

    private void Awake()
    {
        if (ins == null) ins = this;
        else if (ins != this) Destroy(gameObject);
        
    }
}
