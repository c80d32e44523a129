/*
 * Holds the food table as a ScriptableObject asset: each entry has two names, an icon and a
 * purchase value.
 */
using UnityEngine;

namespace PeldaDor
{
    public class Foods : ScriptableObject
    {
        public DataFood[] Data;
    }

    [System.Serializable]
    public class DataFood
    {
        public string nameVNS;
        public string nameENG;
        public Sprite iconStore;
        public int purchase;
    }
}
