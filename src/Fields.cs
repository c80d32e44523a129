/*
 * Holds the field table as a ScriptableObject asset: one serialized DataField per field, with its
 * prefabs, shop icon, numbers and names.
 */
using UnityEngine;

namespace PeldaDor
{
    public class Fields : ScriptableObject
    {
        public DataField[] Data;
    }

    [System.Serializable]
    public class DataField
    {
        public GameObject fieldPrefab;
        public GameObject fieldRewiew;
        public Sprite iconStore;
        public int purchase;
        public int timeBuild;
        public int levelOpen;
        public string nameVNS;
        public string nameENG;
    }
}
