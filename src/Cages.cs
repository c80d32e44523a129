/*
 * Holds the cage table as a ScriptableObject asset. Each entry in Data bundles a cage's build and
 * shop values, its animal's values and an item record. The classes only carry serialized fields.
 */
using UnityEngine;

namespace PeldaDor
{
    public class Cages : ScriptableObject
    {
        public DataCage[] Data;
    }

    [System.Serializable]
    public class DataCage
    {
        public InforCage inforCage;
        public InforAnimal inforAnimal;
        public InforItems inforItem;
    }

    [System.Serializable]
    public class InforCage
    {
        public GameObject cagePrefabs;
        public GameObject cagePreview;
        public Sprite iconStore;
        public int purchase;
        public int timeBuild;
        public int levelOpen;
        public int amountPet;
        public string nameVNS;
        public string nameENG;
    }

    [System.Serializable]
    public class InforAnimal
    {
        public string name;
        public string engName;
        public int time;
        public int quantity;
        public int purchase;
    }
}
