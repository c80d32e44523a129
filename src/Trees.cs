using UnityEngine;

namespace PeldaDor
{
    public class Trees : ScriptableObject
    {
        public DataTree[] Data;
    }

    [System.Serializable]
    public class DataTree
    {
        public InforTrees inforTrees;
        public InforItems inforItems;
    }

    [System.Serializable]
    public class InforTrees
    {
        public GameObject treePrefabs;
        public GameObject treePreview;
        public Sprite iconStore;
        public Sprite crop1;
        public Sprite crop2;
        public Sprite crop3;
        public Sprite crop4;
        public Sprite crop5;
        public Sprite crop6;
        public int purchase;
        public int timeBuild;
        public int levelOpen;
        public int time;
        public int quantity;
        public string nameVNS;
        public string nameENG;
    }
}
