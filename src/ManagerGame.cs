/*
 * Spawns cloud objects at random heights every three seconds. It also offers helpers for a
 * clock-based seconds count, for formatting durations as text, and for resizing int arrays by one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PeldaDor;

public enum Direction { left,right}

public class ManagerGame : MonoBehaviour
{
    #region singleton

    public static ManagerGame ins = null;

    [Header("Cloud")]
    [SerializeField] GameObject CloudLeft;
    [SerializeField] GameObject CloudRight;

    float minX = -40;
    float maxX = 41;

    float minY = -24;
    float maxY = 42;
    private void Awake()
    {
        if (ins == null) ins = this;
        else if (ins != this) Destroy(gameObject);
    }

    private void Start()
    {
        StartCoroutine(CreateCloud());
    }

    IEnumerator CreateCloud() 
    {

        Direction direction = Random.Range(0, 2) < 1 ? Direction.left : Direction.right;
        float randomY = Random.Range(minY, maxY);
        // Random.Range with int arguments excludes the upper bound, so the roll above is 0 or 1. A
        // left roll places the CloudRight prefab at the left edge minX, and a right roll places
        // CloudLeft at maxX.
        if (direction == Direction.left) 
        {
            Vector3 pos = new Vector3(minX, randomY, 0);
            Instantiate(CloudRight, pos, Quaternion.identity, this.transform);
        }

        else if (direction == Direction.right)
        {
            Vector3 pos = new Vector3(maxX, randomY, 0);
            Instantiate(CloudLeft, pos, Quaternion.identity, this.transform);
        }

        yield return new WaitForSeconds(3);

        // Restarting itself yields one cloud every 3 seconds while this object stays active.
        StartCoroutine(CreateCloud());
    }

    #endregion

    /// <summary>
    /// Counts seconds from the local clock's month, day, hour, minute and second, taking every
    /// month as 30 days and ignoring the year; e.g. March 5 10:20:30 gives 7776000 + 432000 + 36000
    /// + 1200 + 30 = 8245230.
    /// </summary>
    public int RealTime()
    {
        int minute = 60;
        int hour = 60 * 60;
        int day = 60 * 60 * 24;
        int month = 60 * 60 * 24 * 30;

        System.DateTime date = System.DateTime.Now;

        int sec1 = date.Second;
        int sec2 = date.Minute * minute;
        int sec3 = date.Hour * hour;
        int sec4 = date.Day * day;
        int sec5 = date.Month * month;

        int allSec = sec1 + sec2 + sec3 + sec4 + sec5;


        return allSec;
    }

    #region string_timer
    public string TimeText(int time)
    {
        string s = string.Empty;


        // e.g. 90061 splits into 1 day, 1 hour, 1 minute and 1 second and is shown as "1 day 1
        // hour 1 min " with the seconds dropped; 3661 gives "1 : 1 : 1" without zero padding, and
        // a negative time matches no branch and returns an empty string.
        int day = time / 86400;
        int hour = (time - day * 86400) / 3600;
        int m = (time - day * 86400 - hour * 3600) / 60;

        int sec = time - day * 86400 - hour * 3600 - m * 60;

        if (time >= 86400) s = Application.systemLanguage == SystemLanguage.Vietnamese ? day + " ngày " + hour + " giờ " + m + " phút " : day +" day "+ hour +" hour "+ m +" min ";
        else if (time >= 3600 && time < 86400) s = string.Empty + hour + " : " + m + " : " + sec;
        else if (time >= 60 && time < 3600) s = Application.systemLanguage == SystemLanguage.Vietnamese ? string.Empty + m + " phút " + sec + " giây" : string.Empty + m + " min " + sec +" sec";
        else if (time >= 0 && time < 60) s = Application.systemLanguage == SystemLanguage.Vietnamese ? string.Empty + sec + " giây" : string.Empty + sec +" sec";

        return s;
    }

    #endregion

    /// <summary>
    /// Returns a copy one element longer, with the new last slot left at 0.
    /// </summary>
    public int[] AddElement(int[] array)
    {
        int[] re = new int[array.Length + 1];
        for (int i = 0; i < array.Length; i++)
        {
            re[i] = array[i];
        }
        return re;
    }
    /// <summary>
    /// Returns a copy without the last element.
    /// </summary>
    public int[] MinusElement(int[] array) 
    {
        int[] re = new int[array.Length - 1];
        for (int i = 0; i < re.Length; i++)
        {
            re[i] = array[i];
        }
        return re;
    }

}
