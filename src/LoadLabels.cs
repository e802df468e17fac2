/*
 * Fills UI labels when a scene starts: in the menu scene it sets the restore-purchases text,
 * otherwise it sets a text label and keeps TimeLabel showing the race time, refreshed every tenth
 * of a second by a coroutine.
 */
using System;
using UnityEngine;
using System.Collections;

public class LoadLabels : MonoBehaviour 
{
    UILabel timeLabel;
    public bool del;//если включено, удаляются все сохранённые настройки

    void Awake()
    {
        if (Application.loadedLevelName == "menu")
        {
            GameObject.Find("RestoreTransaction").GetComponent<UILabel>().text = Words.restore_purchases;
        }
        else
        {
            //ищу лейблы вывода
            GameObject.Find("PreciousLabel").GetComponent<UILabel>().text = Words.excellent;
            timeLabel = GameObject.Find("TimeLabel").GetComponent<UILabel>();
            StartCoroutine(loadTimer());
        }
    }

    IEnumerator loadTimer()
    {
        while(true)
        {
            timeLabel.text = FormatTime(CheckPointDetector.raceTime);
            yield return new WaitForSeconds(0.1f);
        }
    }

    String FormatTime(int time)
    {
        // time counts tenths of a second, so 1234 gives 2 min, 3 s and 4 tenths, shown as 40:
        // "02:03:40".
        var l_min = time / 600;
        var l_sec = (time % 600) / 10;
        var l_msec = (time % 10);
        return string.Format("{0:00}:{1:00}:{2:00}", l_min, l_sec, l_msec * 10f);

    }

    // Update is called once per frame
    void Update () 
    {
        if(del)
        PlayerPrefs.DeleteAll(); // сброс настроек
    }
}
