using UnityEngine;

namespace PeldaDor
{
    public class Seeds : ScriptableObject
    {
        public DataSeed[] Data;
    }

    [System.Serializable]
    public class DataSeed
    {
        public InforSeeds inforSeeds;
        public InforItems inforItems;
    }

    [System.Serializable]
    public class InforSeeds
    {
        public string nameVNS;
        public string nameENG;
        public Sprite iconStore;
        public Sprite crop1;
        public Sprite crop2;
        public Sprite crop3;
        public Sprite crop4;
        public int time;
        public int purchase;
        public int levelOpen;
    }

    /// <summary>
    /// What one unit of a yield pays: coins and experience.
    /// </summary>
    [System.Serializable]
    public class InforItems
    {
        public int price;
        public int experience;
        public Sprite Icon;
    }
}
