/*
 * Creates, restores and deletes cages for nine breed types, handing each new cage an idSeri. Per
 * type, numberBreedNow is the next unused idSeri and breedDelete holds a stack of freed ids with
 * numberBreedDel entries, all mirrored in PlayerPrefs. RegisterDeleteBreed pushes a freed id and
 * destroys the cage; RegisterCreeteBreed pops the last freed id if there is one, otherwise takes a
 * fresh one. On load, InitData rebuilds the stacks and instantiates each id below numberBreedNow
 * whose StatusBreed key still exists.
 */
using UnityEngine;

public class ManagerBreed : MonoBehaviour
{
    public static ManagerBreed ins = null;
    struct BreedDelete
    {
        public int[] idBreedDelete;
    }
    private int numberBreed = 9;
    private int[] numberBreedNow;
    private int[] numberBreedDel;
    private BreedDelete[] breedDelete;

    [SerializeField] private Transform[] parentBreed;
    private void Awake()
    {
        // The first instance becomes ins; any later copy destroys its GameObject.
        if (ins == null)
        {
            ins = this;
        }
        else if (ins != this)
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        numberBreedNow = new int[numberBreed];
        numberBreedDel = new int[numberBreed];
        breedDelete = new BreedDelete[numberBreed];
        InitData();
    }
    public void RegisterDeleteBreed(int idBreed, int idSeri, GameObject breed)
    {
        // The slot at index numberBreedDel[idBreed] is written right after, so the array returned
        // by AddElement must reach that index.
        breedDelete[idBreed].idBreedDelete = ManagerGame.ins.AddElement(breedDelete[idBreed].idBreedDelete);
        breedDelete[idBreed].idBreedDelete[numberBreedDel[idBreed]] = idSeri;
        PlayerPrefs.SetInt("IdBreedDelete" + idBreed + "-" + numberBreedDel[idBreed], breedDelete[idBreed].idBreedDelete[numberBreedDel[idBreed]]);
        numberBreedDel[idBreed]++;
        PlayerPrefs.SetInt("NumberBreedDel" + idBreed, numberBreedDel[idBreed]);
        Destroy(breed);
    }
    public void RegisterCreeteBreed(int idBreed, Vector2 target, GameObject review)
    {
        Destroy(review);
        // Reused ids come off the top of the stack: after deleting ids 2 and then 5, the next cage
        // gets 5 and the one after gets 2. The saved IdBreedDelete key at the popped index stays,
        // but the lowered count leaves it unread.
        if (numberBreedDel[idBreed] > 0)
        {
            numberBreedDel[idBreed]--;
            PlayerPrefs.SetInt("NumberBreedDel" + idBreed, numberBreedDel[idBreed]);
            GameObject brandGO = ManagerData.ins.cages.Data[idBreed].inforCage.cagePrefabs;
            GameObject breedGO = Instantiate(brandGO, target, Quaternion.identity, parentBreed[idBreed].transform);
            Breed breed = breedGO.transform.GetChild(0).GetComponent<Breed>();
            Debug.Log(breedDelete[idBreed].idBreedDelete[numberBreedDel[idBreed]]);
            breed.idSeri = breedDelete[idBreed].idBreedDelete[numberBreedDel[idBreed]];
            breedDelete[idBreed].idBreedDelete = ManagerGame.ins.MinusElement(breedDelete[idBreed].idBreedDelete);
        }
        else if (numberBreedDel[idBreed] == 0)
        {
            GameObject brandGO = ManagerData.ins.cages.Data[idBreed].inforCage.cagePrefabs;
            GameObject breedGO = Instantiate(brandGO, target, Quaternion.identity, parentBreed[idBreed].transform);
            Breed breed = breedGO.transform.GetChild(0).GetComponent<Breed>();
            // Set before Breed.Start runs, so the new cage loads the keys of this id.
            breed.idSeri = numberBreedNow[idBreed];
            numberBreedNow[idBreed]++;
            PlayerPrefs.SetInt("NumberBreedNow" + idBreed, numberBreedNow[idBreed]);
        }
    }
    void InitData()
    {
        // The presence of the type-0 counter marks saved data; on first run the arrays are still
        // zero, so zeros are written.
        if (!PlayerPrefs.HasKey("NumberBreedNow" + 0))
        {
            for (int i = 0; i < numberBreed; i++)
            {
                PlayerPrefs.SetInt("NumberBreedNow" + i, numberBreedNow[i]);
                PlayerPrefs.SetInt("NumberBreedDel" + i, numberBreedDel[i]);
                breedDelete[i].idBreedDelete = new int[numberBreedDel[i]];
                for (int j = 0; j < numberBreedDel[i]; j++)
                {
                    PlayerPrefs.SetInt("IdBreedDelete" + i + "-" + j, breedDelete[i].idBreedDelete[j]);
                }
            }
        }
        else if (PlayerPrefs.HasKey("NumberBreedNow" + 0))
        {
            for (int i = 0; i < numberBreed; i++)
            {
                numberBreedNow[i] = PlayerPrefs.GetInt("NumberBreedNow" + i);
                numberBreedDel[i] = PlayerPrefs.GetInt("NumberBreedDel" + i);
                breedDelete[i].idBreedDelete = new int[numberBreedDel[i]];
                for (int j = 0; j < numberBreedDel[i]; j++)
                {
                    breedDelete[i].idBreedDelete[j] = PlayerPrefs.GetInt("IdBreedDelete" + i + "-" + j);
                }
            }
            for (int i = 0; i < numberBreed; i++)
            {
                GameObject brandGO = ManagerData.ins.cages.Data[i].inforCage.cagePrefabs;
                for (int j = 0; j < numberBreedNow[i]; j++)
                {
                    // Ids that were deleted and not reused lost their StatusBreed key, so they are
                    // skipped.
                    if (PlayerPrefs.HasKey("StatusBreed" + i + "-" + j))
                    {
                        float x = PlayerPrefs.GetFloat("PosBreedX" + i + "-" + j);
                        float y = PlayerPrefs.GetFloat("PosBreedY" + i + "-" + j);
                        float z = PlayerPrefs.GetFloat("PosBreedZ" + i + "-" + j);
                        Vector3 pos = new Vector3(x, y, z);
                        GameObject breedGO = Instantiate(brandGO, pos, Quaternion.identity, parentBreed[i].transform);
                        Breed breed = breedGO.transform.GetChild(0).GetComponent<Breed>();
                        breed.idSeri = j;
                    }
                }
            }
        }
    }
}
