/*
 * Records which objects in Moneys are hidden and restores that state from a save. A flag is true
 * when its object is inactive. Save writes the flags through ES2 under a key ending in the slot
 * string. When the save manager's load flag is set, Start loads the flags and shows or hides each
 * object to match.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Sirenix.OdinInspector;

public partial class MoneyActiveManager : MonoBehaviour
{
    public static MoneyActiveManager Instance;

    bool[] MoneyFlag;

    void Awake()
    {
        Instance = this;
        MoneyFlag = new bool[Moneys.GetLength(0)];
        for (int i = 0;i < MoneyFlag.GetLength(0); i++)
        {
            MoneyFlag[i] = false;
        }
    }

    void Start()
    {
        if (SaveGameManager.Instance.LoadFlag == true)
        {
            if (Load() == true)
            {
                CheckMoneyVisible();
            }
        }

    }

    public void Save()
    {
        for (int i = 0; i < Moneys.GetLength(0); i++)
        {
            MoneyFlag[i] = !Moneys[i].activeSelf;
        }

        //Save
        ES2.Save(MoneyFlag, "MoneyFlag" + SaveGameManager.Instance.SlotStr());
    }

    public bool Load()
    {
        bool loaded = false;
        string key = "MoneyFlag" + SaveGameManager.Instance.SlotStr();
        if (ES2.Exists(key))
        {
            // Loaded values are copied by index over the current flags. False is returned only
            // when no save exists under the key, and visibility is then left untouched.
            bool[] load = ES2.LoadArray<bool>(key);
            loaded = true;
            for (int i = 0; i < load.GetLength(0); i++)
            {
                MoneyFlag[i] = load[i];
            }
        }
        return loaded;
    }

    public void CheckMoneyVisible()
    {
        for (int i = 0; i < Moneys.GetLength(0); i++)
        {
            // Only objects whose active state disagrees with their flag are toggled.
            if (Moneys[i].activeSelf != !MoneyFlag[i])
            {
                //不一致なので、反転する
                Moneys[i].SetActive(!MoneyFlag[i]);
            }
        }
    }

}
