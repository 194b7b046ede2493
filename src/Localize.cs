/*
 * A singleton that turns stored keys into English or Japanese text, with separate tables for
 * words, chat, Name, Damage, Die, shop and Aisatu entries. Awake keeps only the singleton
 * instance, sets CurrentLanguage from the system language, and then replaces it with any value
 * saved through Easy Save 2. Every Find method scans its table from the start and returns the
 * first entry whose Key matches. It picks the Japanese text only when CurrentLanguage is exactly
 * "Japanese" and the English text for any other value. A missing key or an empty translation
 * returns the key itself, and ChangeLanguage saves under the same key that LoadCurrentLanguage
 * reads.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class Localize : SingletonMonoBehaviour<Localize>
{
    /// <summary>
    /// One table row, filled in the inspector; its fields start empty, so a field left blank falls
    /// back to the key.
    /// </summary>
    [System.Serializable]
    public class Word
    {
        public string Key = string.Empty;
        public string English = string.Empty;
        public string Japanese = string.Empty;
    }
    [SerializeField]
    private Word[] word = null;
    [SerializeField]
    private Word[] chat = null;
    [SerializeField]
    private Word[] Name = null;
    [SerializeField]
    private Word[] Damage = null;
    [SerializeField]
    private Word[] Die = null;
    [SerializeField]
    private Word[] shop = null;
    [SerializeField]
    private Word[] Aisatu = null;

    //現在の言語を格納し、初期値を設定しておく
    public string CurrentLanguage = "English";

    void Awake()
    {
        // Any instance other than the singleton's Instance removes only this component, not its
        // GameObject, and skips loading the language.
        if (this != Instance)
        {
            Destroy(this);
            return;
        }

        //現在使われている言語を調べて格納する
        CurrentLanguage = Application.systemLanguage.ToString();

        // A saved choice replaces the system language just read; for example, a Japanese system
        // with "English" saved ends as English.
        LoadCurrentLanguage();
    }

    public string FindKey(string key)
    {
        // If a key appears twice, the first entry wins; for example, with CurrentLanguage "French"
        // the English branch runs, and an entry whose English is empty returns the key.
        for (int i = 0; i < word.GetLength(0); ++i)
        {
            if (word[i].Key == key)
            {
                // Compares against the enum name, so only the exact text "Japanese" selects the
                // Japanese column.
                if (CurrentLanguage != SystemLanguage.Japanese.ToString())
                {
                    if (string.IsNullOrEmpty(word[i].English)) return key;
                    else return word[i].English;
                }
                else
                {
                    if (string.IsNullOrEmpty(word[i].Japanese)) return key;
                    else return word[i].Japanese;
                }
            }
        }
        return key;
    }

    public string FindChat(string key)
    {
        // Same lookup and fallback as FindKey, over the chat table.
        for (int i = 0; i < chat.GetLength(0); ++i)
        {
            if (chat[i].Key == key)
            {
                if (CurrentLanguage != SystemLanguage.Japanese.ToString())
                {
                    if (string.IsNullOrEmpty(chat[i].English)) return key;
                    else return chat[i].English;
                }
                else
                {
                    if (string.IsNullOrEmpty(chat[i].Japanese)) return key;
                    else return chat[i].Japanese;
                }
            }
        }
        return key;
    }

    public string FindShop(string key)
    {
        // Same lookup and fallback as FindKey, over the shop table.
        for (int i = 0; i < shop.GetLength(0); ++i)
        {
            if (shop[i].Key == key)
            {
                if (CurrentLanguage != SystemLanguage.Japanese.ToString())
                {
                    if (string.IsNullOrEmpty(shop[i].English)) return key;
                    else return shop[i].English;
                }
                else
                {
                    if (string.IsNullOrEmpty(shop[i].Japanese)) return key;
                    else return shop[i].Japanese;
                }
            }
        }
        return key;
    }

    public string FindName(string key)
    {
        // Same lookup and fallback as FindKey, over the Name table.
        for (int i = 0; i < Name.GetLength(0); ++i)
        {
            if (Name[i].Key == key)
            {
                if (CurrentLanguage != SystemLanguage.Japanese.ToString())
                {
                    if (string.IsNullOrEmpty(Name[i].English)) return key;
                    else return Name[i].English;
                }
                else
                {
                    if (string.IsNullOrEmpty(Name[i].Japanese)) return key;
                    else return Name[i].Japanese;
                }
            }
        }
        return key;
    }

    public string FindAisatu(string key)
    {
        // Same lookup and fallback as FindKey, over the Aisatu table.
        for (int i = 0; i < Aisatu.GetLength(0); ++i)
        {
            if (Aisatu[i].Key == key)
            {
                if (CurrentLanguage != SystemLanguage.Japanese.ToString())
                {
                    if (string.IsNullOrEmpty(Aisatu[i].English)) return key;
                    else return Aisatu[i].English;
                }
                else
                {
                    if (string.IsNullOrEmpty(Aisatu[i].Japanese)) return key;
                    else return Aisatu[i].Japanese;
                }
            }
        }
        return key;
    }

    public string FindDamage(string key)
    {
        // Same lookup and fallback as FindKey, over the Damage table.
        for (int i = 0; i < Damage.GetLength(0); ++i)
        {
            if (Damage[i].Key == key)
            {
                if (CurrentLanguage != SystemLanguage.Japanese.ToString())
                {
                    if (string.IsNullOrEmpty(Damage[i].English)) return key;
                    else return Damage[i].English;
                }
                else
                {
                    if (string.IsNullOrEmpty(Damage[i].Japanese)) return key;
                    else return Damage[i].Japanese;
                }
            }
        }
        return key;
    }

    public string FindDie(string key)
    {
        // Same lookup and fallback as FindKey, over the Die table.
        for (int i = 0; i < Die.GetLength(0); ++i)
        {
            if (Die[i].Key == key)
            {
                if (CurrentLanguage != SystemLanguage.Japanese.ToString())
                {
                    if (string.IsNullOrEmpty(Die[i].English)) return key;
                    else return Die[i].English;
                }
                else
                {
                    if (string.IsNullOrEmpty(Die[i].Japanese)) return key;
                    else return Die[i].Japanese;
                }
            }
        }
        return key;
    }


    /// <summary>
    /// 言語を変更する
    /// </summary>
    /// <param name="langstr">The langstr.</param>
    public void ChangeLanguage(string langstr)
    {
        // Any string is stored and saved as given; only "Japanese" changes what the Find methods
        // return, and every other value reads as English.
        CurrentLanguage = langstr;
        SaveCurrentLanguage();
    }

    /// <summary>
    /// 言語設定をセーブする
    /// </summary>
    //セーブするメソッド
    public void SaveCurrentLanguage()
    {
        // Saved under the key "CurrentLanguage", the same key LoadCurrentLanguage checks for.
        ES2.Save(CurrentLanguage, "CurrentLanguage");
        Debug.Log("CurrentLanguage" + CurrentLanguage);
    }

    /// <summary>
    /// 設定言語をロードする
    /// </summary>
    //ロードするメソッド
    public void LoadCurrentLanguage()
    {
        //ロードするデータのキーを指定してpathを作る
        string path = "CurrentLanguage";
        //指定したキーがあるか確かめる
        if (ES2.Exists(path) == true)
        {
            //指定したキーのセーブデータを読み込む。型指定は省略可
            CurrentLanguage = ES2.Load<string>(path);
        }
        // Logs the resulting language whether or not a saved value was found.
        Debug.Log("CurrentLanguage" + CurrentLanguage);
    }
}
