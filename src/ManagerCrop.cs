/*
 * Keeps one shared instance that hands out plot serials for each field type, reuses freed serials
 * and rebuilds saved plots at startup. numberFieldNow holds the next unused serial, and
 * numberFieldDel with fieldDelete forms a stack of freed ones, all mirrored in PlayerPrefs. Field
 * calls RegisterDeleteField when a plot is removed, and RegisterCreateField places a new plot.
 * Each new Field gets its idSeri right after Instantiate, before its own Start loads its saved
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerCrop : MonoBehaviour
{
    public static ManagerCrop ins = null;
    struct FieldDelete
    {
        public int[] idFieldDelete;
    }
    private int[] numberFieldNow;
    //mỗi loại 1 mảng
    private int[] numberFieldDel;
    int numberField = 1;
    FieldDelete[] fieldDelete;
    //mỗi cái là 1 mảng chứa id của delete

    private void Awake()
    {
        // The first instance becomes ins, and any later one destroys its own GameObject.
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
        // Arrays are sized by numberField, so only type 0 exists, and any idField passed in must
        // be below it.
        numberFieldNow = new int[numberField];
        numberFieldDel = new int[numberField];
        fieldDelete = new FieldDelete[numberField];
        InitData();
    }
    /// <summary>
    /// Pushes the freed serial: it is stored in the slot given by the current count and saved under
    /// that index, then the count is raised and saved.
    /// </summary>
    public void RegisterDeleteField(int idField, int idSeri, GameObject field)
    {
        fieldDelete[idField].idFieldDelete = ManagerGame.ins.AddElement(fieldDelete[idField].idFieldDelete);
        fieldDelete[idField].idFieldDelete[numberFieldDel[idField]] = idSeri;
        PlayerPrefs.SetInt("IdFieldDelete" + idField + "" + numberFieldDel[idField], fieldDelete[idField].idFieldDelete[numberFieldDel[idField]]);
        numberFieldDel[idField]++;
        PlayerPrefs.SetInt("NumberFieldDel" + idField, numberFieldDel[idField]);
        Destroy(field);
    }
    /// <summary>
    /// Pops the most recently freed serial if there is one, so deleting serials 2 then 5 and
    /// creating twice gives 5, then 2. With none freed, it hands out numberFieldNow and raises it.
    /// </summary>
    public void RegisterCreateField(int idField, Vector2 target, GameObject review)
    {
        Destroy(review);
        if (numberFieldDel[idField] > 0)
        {
            numberFieldDel[idField]--;
            PlayerPrefs.SetInt("NumberFieldDel" + idField, numberFieldDel[idField]);
            GameObject fieldNew = ManagerData.ins.fields.Data[0].fieldPrefab;
            GameObject newField = Instantiate(fieldNew, target, Quaternion.identity, this.transform);
            Field field = newField.GetComponent<Field>();
            field.idSeri = fieldDelete[idField].idFieldDelete[numberFieldDel[idField]];
            fieldDelete[idField].idFieldDelete = ManagerGame.ins.MinusElement(fieldDelete[idField].idFieldDelete);
        }
        else if (numberFieldDel[idField] == 0)
        {
            GameObject fieldNew = ManagerData.ins.fields.Data[0].fieldPrefab;
            GameObject newField = Instantiate(fieldNew, target, Quaternion.identity, this.transform);
            Field field = newField.GetComponent<Field>();
            field.idSeri = numberFieldNow[idField];
            numberFieldNow[idField]++;
            PlayerPrefs.SetInt("NumberFieldNow" + idField, numberFieldNow[idField]);
        }

    }
    void InitData()
    {
        // The type 0 NumberFieldNow key marks a first run, when zero counts and empty freed lists
        // are written.
        if (!PlayerPrefs.HasKey("NumberFieldNow" + 0))
        {
            for (int i = 0; i < numberField; i++)
            {
                PlayerPrefs.SetInt("NumberFieldNow" + i, numberFieldNow[i]);
                PlayerPrefs.SetInt("NumberFieldDel" + i, numberFieldDel[i]);
                fieldDelete[i].idFieldDelete = new int[numberFieldDel[i]];
                for (int j = 0; j < numberFieldDel[i]; j++)
                {
                    PlayerPrefs.SetInt("IdFieldDelete" + i + "" + j, fieldDelete[i].idFieldDelete[j]);
                }
            }
        }
        else if (PlayerPrefs.HasKey("NumberFieldNow" + 0))
        {
            for (int i = 0; i < numberField; i++)
            {
                numberFieldNow[i] = PlayerPrefs.GetInt("NumberFieldNow" + i);
                numberFieldDel[i] = PlayerPrefs.GetInt("NumberFieldDel" + i);
                fieldDelete[i].idFieldDelete = new int[numberFieldDel[i]];
                for (int j = 0; j < numberFieldDel[i]; j++)
                {
                    fieldDelete[i].idFieldDelete[j] = PlayerPrefs.GetInt("IdFieldDelete" + i + "" + j);
                }
            }
            // Serials below numberFieldNow are rebuilt only if they still have a status key,
            // because removed plots lose theirs. With numberFieldNow at 3 and serial 1 removed,
            // plots 0 and 2 are created at their saved positions.
            for (int j = 0; j < numberField; j++)
            {
                GameObject fieldNew = ManagerData.ins.fields.Data[j].fieldPrefab;
                for (int i = 0; i < numberFieldNow[j]; i++)
                {
                    if (PlayerPrefs.HasKey("StatusField" + j + "" + i))
                    {
                        float posX = PlayerPrefs.GetFloat("PosFieldX" + j + "" + i);
                        float posY = PlayerPrefs.GetFloat("PosFieldY" + j + "" + i);
                        float posZ = PlayerPrefs.GetFloat("PosFieldZ" + j + "" + i);
                        Vector3 vector = new Vector3(posX, posY, posZ);
                        GameObject newField = Instantiate(fieldNew, vector, Quaternion.identity, this.transform);
                        Field field = newField.GetComponent<Field>();
                        field.idSeri = i;

                    }
                }
            }
        }
    }
}
