/*
 * Fills a fixed set of option buttons and a title from string arrays. Awake caches each button's
 * child Text once. SetText then writes the strings and hides every button left without text, and
 * HideTitleCheck shows the title object only when the title is non-empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class SentakusiCommandManager : MonoBehaviour
{
    public Text Title;
    public Button[] Sentakusi;

    [NonSerialized]
    private Text[] SentakuStr;

    void Awake()
    {
        // One cached label per button, in the same order as Sentakusi, so SetText can index both
        // arrays with the same i.
        SentakuStr = new Text[Sentakusi.GetLength(0)];

        for (int i = 0; i < Sentakusi.GetLength(0); i++)
        {
            SentakuStr[i] = Sentakusi[i].GetComponentInChildren<Text>();
        }
    }

    /// <summary>
    /// Extra strings beyond the button count are ignored, and a null array hides every button.
    /// Example: 4 buttons and two strings show buttons 0 and 1 and hide 2 and 3. An empty string
    /// also hides its button.
    /// </summary>
    public void SetText(string title, string[] strs)
    {
        Title.text = title;

        for (int i = 0; i < SentakuStr.GetLength(0); i++)
        {
            SentakuStr[i].text = string.Empty;

            if (strs != null)
            {
                if (strs.GetLength(0) > i)
                {
                    SentakuStr[i].text = strs[i];
                    Sentakusi[i].gameObject.SetActive(true);
                }
            }
            if (SentakuStr[i].text.Length <= 0)
            {
                Sentakusi[i].gameObject.SetActive(false);
            }
        }
    }

    public void HideTitleCheck()
    {
        TitleObj.SetActive(Title.text.Length > 0);
    }
}
