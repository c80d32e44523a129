/*
 * Holds the decoration table as a ScriptableObject asset: one serialized DataDecorate per
 * decoration, with its prefabs, shop icon, numbers and names.
 */
using UnityEngine;

namespace PeldaDor
{
    public class Decorates : ScriptableObject
    {
        public DataDecorate[] Data;
    }

    [System.Serializable]
    public class DataDecorate
    {
        public GameObject decoratePrefabs;
        public GameObject decoratePreview;
        public Sprite iconStore;
        public int purchase;
        public int timeBuild;
        public int levelOpen;
        public string nameVNS;
        public string nameENG;
    }
}
