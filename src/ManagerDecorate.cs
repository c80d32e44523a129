/*
 * Keeps per-type serial numbers for placed decorations across sessions in PlayerPrefs. For each of
 * the 17 types it stores how many serials have been issued and a list of freed serials. Placing a
 * decoration reuses the most recently freed serial before issuing a new one, and removing one
 * records its serial as free. On a later launch InitData reads the counts back and rebuilds
 * decorations from their saved positions. Start allocates the arrays, so the Register methods must
 * not run before it.
 */
using UnityEngine;
public class ManagerDecorate : MonoBehaviour
{
    #region CONFIG
     
    /// <summary>
    /// Per type, the next serial to issue; InitData also uses it as the upper bound of the serials
    /// it scans.
    /// </summary>
    private int[] numberDCRNow;
    /// <summary>
    /// Per type, how many freed serials are held in dcrDeletes.
    /// </summary>
    private int[] numberDCRDel;
    private DCRDelete[] dcrDeletes;
    /// <summary>
    /// Size of every per-type array; idDCR must be below it, and parentDRC and the decorate data
    /// need an entry for each index used.
    /// </summary>
    private int numberDCR = 17;
    #endregion
    #region DEFINE
    [SerializeField]
    private Transform[] parentDRC;
    public static ManagerDecorate ins = null;
    #endregion
    struct DCRDelete
    {
        public int[] idDCRDelete;
    }
    private void Awake()
    {
        // The first instance becomes ins; any later instance destroys its own gameObject.
        if (ins == null)
        {
            ins = this;
        }
        else if (ins != this)
        {
            Destroy(gameObject);
        }
    }
    private void Start()
    {
        numberDCRNow = new int[numberDCR];
        numberDCRDel = new int[numberDCR];
        dcrDeletes = new DCRDelete[numberDCR];
        InitData();
    }
    public void RegisterDeleteDCR(int idDCR, int idSeri, GameObject dcr)
    {
        dcrDeletes[idDCR].idDCRDelete = ManagerGame.ins.AddElement(dcrDeletes[idDCR].idDCRDelete);
        // The freed serial goes into slot numberDCRDel[idDCR], the end of the list, before the
        // count is raised.
        dcrDeletes[idDCR].idDCRDelete[numberDCRDel[idDCR]] = idSeri;

        // The key is the type, "-" and the slot: type 3, slot 0 gives "IdDCRDelete3-0".
        PlayerPrefs.SetInt("IdDCRDelete" + idDCR + "-" + numberDCRDel[idDCR], dcrDeletes[idDCR].idDCRDelete[numberDCRDel[idDCR]]);
        
        numberDCRDel[idDCR]++;
        PlayerPrefs.SetInt("NumberDCRDel" + idDCR, numberDCRDel[idDCR]);
        Destroy(dcr);
    }
    public void RegisterCreeteDCR(int idDCR, Vector2 target, GameObject review)
    {
        Destroy(review);
        // Freed serials are reused last in, first out: with freed serials [5, 2], the count drops
        // from 2 to 1 and the new decoration takes serial 2.
        if (numberDCRDel[idDCR] > 0)
        {
            numberDCRDel[idDCR]--;
            PlayerPrefs.SetInt("NumberDCRDel" + idDCR, numberDCRDel[idDCR]);
            GameObject prefabs = ManagerData.ins.decorates.Data[idDCR].decoratePrefabs;
            GameObject dcr = Instantiate(prefabs, target, Quaternion.identity, parentDRC[idDCR].transform);
            Decorate decorate = dcr.GetComponent<Decorate>();
            decorate.idSeri = dcrDeletes[idDCR].idDCRDelete[numberDCRDel[idDCR]];

            dcrDeletes[idDCR].idDCRDelete = ManagerGame.ins.MinusElement(dcrDeletes[idDCR].idDCRDelete);
        }
        else if (numberDCRDel[idDCR] == 0)
        {
            GameObject prefabs = ManagerData.ins.decorates.Data[idDCR].decoratePrefabs;
            GameObject dcr = Instantiate(prefabs, target, Quaternion.identity, parentDRC[idDCR].transform);
            Decorate decorate = dcr.GetComponent<Decorate>();
            // With none freed, a fresh serial is issued: numberDCRNow 4 gives serial 4, and the
            // saved count becomes 5.
            decorate.idSeri = numberDCRNow[idDCR];

            numberDCRNow[idDCR]++;
            PlayerPrefs.SetInt("NumberDCRNow" + idDCR, numberDCRNow[idDCR]);
        }
    }
    private void InitData()
    {
        for (var i = 0; i < dcrDeletes.Length; i++)
        {
            dcrDeletes[i].idDCRDelete = new int[numberDCRDel[i]];
        }
        // The NumberDCRNow0 key marks that data was saved before; without it, all 17 types are
        // written with the zero counts just allocated.
        if (!PlayerPrefs.HasKey("NumberDCRNow" + 0))
        {
            for (int i = 0; i < numberDCR; i++)
            {
                PlayerPrefs.SetInt("NumberDCRNow" + i, numberDCRNow[i]);
                PlayerPrefs.SetInt("NumberDCRDel" + i, numberDCRDel[i]);
                dcrDeletes[i].idDCRDelete = new int[numberDCRDel[i]];
                for (int j = 0; j < numberDCRDel[i]; j++)
                {
                    PlayerPrefs.SetInt("IdDCRDelete" + i + "-" + j, dcrDeletes[i].idDCRDelete[j]);
                }
            }
        }
        else if (PlayerPrefs.HasKey("NumberDCRNow" + 0))
        {
            for (int i = 0; i < numberDCR; i++)
            {
                numberDCRNow[i] = PlayerPrefs.GetInt("NumberDCRNow" + i);
                numberDCRDel[i] = PlayerPrefs.GetInt("NumberDCRDel" + i);
                dcrDeletes[i].idDCRDelete = new int[numberDCRDel[i]];

                for (int j = 0; j < numberDCRDel[i]; j++)
                {
                    dcrDeletes[i].idDCRDelete[j] = PlayerPrefs.GetInt("IdDCRDelete" + i + "-" + j);
                }
            }
            for (int i = 0; i < numberDCR; i++)
            {
                for (int j = 0; j < numberDCRNow[i]; j++)
                {
                    GameObject prefabs = ManagerData.ins.decorates.Data[i].decoratePrefabs;
                    // Only serials with a StatusDCR key are rebuilt, at their saved position; the
                    // others are skipped.
                    if (PlayerPrefs.HasKey("StatusDCR" + i + "-" + j))
                    {
                        float x = PlayerPrefs.GetFloat("PosDCRX" + i + "-" + j);
                        float y = PlayerPrefs.GetFloat("PosDCRY" + i + "-" + j);
                        float z = PlayerPrefs.GetFloat("PosDCRZ" + i + "-" + j);
                        Vector3 posDCR = new Vector3(x, y, z);
                        GameObject dcr = Instantiate(prefabs, posDCR, Quaternion.identity, parentDRC[i].transform);
                        Decorate decorate = dcr.GetComponent<Decorate>();
                        decorate.idSeri = j;
                    }
                }
            }
        }
    }
}
