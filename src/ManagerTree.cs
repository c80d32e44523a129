/*
 * Saves and restores every placed tree across eleven tree types. For each type it keeps the next
 * unused serial number and a stack of serials freed by removed trees, all mirrored into
 * PlayerPrefs. RegisterCreeteTree places a tree, reusing the most recently freed serial before
 * issuing a new one. RegisterDeleteTree pushes a removed tree's serial onto that stack. On start,
 * InitData either writes empty counters or reloads them and re-creates each serial that still has
 * saved state.
 */
using UnityEngine;

public class ManagerTree : MonoBehaviour
{
    public static ManagerTree ins = null;
    /// <summary>
    /// Per type, the next serial to issue; every serial below it has been issued at some point.
    /// </summary>
    int[] numberTreeNow;
    /// <summary>
    /// Per type, how many freed serials are stacked in treeDelete.
    /// </summary>
    int[] numberTreeDel;
    //Luu id cay bi xoa
    private struct TreeDelete
    {
        public int[] idTreeDelete;
    }
    TreeDelete[] treeDelete;
    /// <summary>
    /// Sizes all per-type arrays; parentTree and the tree data table are indexed by the same type
    /// ids.
    /// </summary>
    int numberTree = 11;
    [SerializeField] Transform[] parentTree;

    void Awake()
    {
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
        numberTreeNow = new int[numberTree];
        numberTreeDel = new int[numberTree];
        treeDelete = new TreeDelete[numberTree];
        InitData();
    }
    public void RegisterDeleteTree(int idTree, int idSeri, GameObject tree)
    {
        // The freed serial is written at index numberTreeDel, so the array returned by AddElement
        // must have room for it. The slot is saved under IdTreeDelete followed by the type and the
        // slot index.
        treeDelete[idTree].idTreeDelete = ManagerGame.ins.AddElement(treeDelete[idTree].idTreeDelete);
        treeDelete[idTree].idTreeDelete[numberTreeDel[idTree]] = idSeri;
        PlayerPrefs.SetInt("IdTreeDelete" + idTree + "" + numberTreeDel[idTree], treeDelete[idTree].idTreeDelete[numberTreeDel[idTree]]);
        numberTreeDel[idTree]++;
        PlayerPrefs.SetInt("NumberTreeDel" + idTree, numberTreeDel[idTree]);
        Destroy(tree);
    }
    public void RegisterCreeteTree(int idTree, Vector2 target, GameObject review)
    {
        Destroy(review);
        if (numberTreeDel[idTree] > 0)
        {
            // Pops the last freed serial: the count drops first and then indexes the top entry,
            // e.g. with 3 freed, the serial at index 2 is reused.
            numberTreeDel[idTree]--;
            PlayerPrefs.SetInt("NumberTreeDel" + idTree, numberTreeDel[idTree]);
            GameObject treePrefab = ManagerData.ins.trees.Data[idTree].inforTrees.treePrefabs;
            GameObject newTree = Instantiate(treePrefab, target, Quaternion.identity, parentTree[idTree].transform);
            Tree tree = newTree.GetComponent<Tree>();
            // idSeri is set right after Instantiate, before the new Tree's Start reads its saved
            // state by that serial.
            tree.idSeri = treeDelete[idTree].idTreeDelete[numberTreeDel[idTree]];
            treeDelete[idTree].idTreeDelete = ManagerGame.ins.MinusElement(treeDelete[idTree].idTreeDelete);
        }
        else if (numberTreeDel[idTree] == 0)
        {
            GameObject treePrefab = ManagerData.ins.trees.Data[idTree].inforTrees.treePrefabs;
            GameObject newTree = Instantiate(treePrefab, target, Quaternion.identity, parentTree[idTree].transform);
            Tree tree = newTree.GetComponent<Tree>();
            tree.idSeri = numberTreeNow[idTree];
            numberTreeNow[idTree]++;
            PlayerPrefs.SetInt("NumberTreeNow" + idTree, numberTreeNow[idTree]);
        }
    }

    private void InitData()
    {
        // Only the type-0 counter key is probed, and its absence is taken as no save for any type.
        if (!PlayerPrefs.HasKey("NumberTreeNow" + 0))
        {
            for (int i = 0; i < numberTree; i++)
            {
                // The arrays here are freshly zeroed, so this writes zero counters and empty
                // stacks.
                PlayerPrefs.SetInt("NumberTreeNow" + i, numberTreeNow[i]);
                PlayerPrefs.SetInt("NumberTreeDel" + i, numberTreeDel[i]);
                treeDelete[i].idTreeDelete = new int[numberTreeDel[i]];
                for (int j = 0; j < numberTreeDel[i]; j++)
                {
                    PlayerPrefs.SetInt("IdTreeDelete" + i + "" + j, treeDelete[i].idTreeDelete[j]);
                }
            }
        }
        else if (PlayerPrefs.HasKey("NumberTreeNow" + 0))
        {
            for (int i = 0; i < numberTree; i++)
            {
                numberTreeNow[i] = PlayerPrefs.GetInt("NumberTreeNow" + i);
                numberTreeDel[i] = PlayerPrefs.GetInt("NumberTreeDel" + i);
                treeDelete[i].idTreeDelete = new int[numberTreeDel[i]];
                for (int j = 0; j < numberTreeDel[i]; j++)
                {
                    treeDelete[i].idTreeDelete[j] = PlayerPrefs.GetInt("IdTreeDelete" + i + "" + j);
                }
            }
            for (int i = 0; i < numberTree; i++)
            {
                GameObject treePrefab = ManagerData.ins.trees.Data[i].inforTrees.treePrefabs;
                // Serials whose StatusTree key was deleted on removal are skipped here and wait in
                // the freed stack instead.
                for (int j = 0; j < numberTreeNow[i]; j++)
                {
                    //Kiem tra cay j o trang thai nao
                    if (PlayerPrefs.HasKey("StatusTree" + i + "" + j))
                    {
                        float x;
                        float y;
                        float z;
                        x = PlayerPrefs.GetFloat("PosTreeX" + i + "" + j);
                        y = PlayerPrefs.GetFloat("PosTreeY" + i + "" + j);
                        z = PlayerPrefs.GetFloat("PosTreeZ" + i + "" + j);
                        Vector3 target = new Vector3(x, y, z);
                        GameObject newTree = Instantiate(treePrefab, target, Quaternion.identity, parentTree[i].transform);
                        Tree tree = newTree.GetComponent<Tree>();
                        tree.idSeri = j;
                    }
                }
            }
        }
    }
}
