/*
 * Records which pickup items are gone and restores that state from a saved slot. An item that is
 * inactive counts as collected; Save writes one flag per item to ES2 under a key with the slot
 * suffix. On Start, if a load was requested and saved data exists, Load copies the flags and
 * CheckItemVisible hides each collected item.
 */
using UnityEngine;

public partial class PickupItemActiveManager : MonoBehaviour
{
    public static PickupItemActiveManager Instance;

    bool[] IGetFlag;

    void Awake()
    {
        Instance = this;

        // Flags are sized from Items, so Items must already be assigned when Awake runs, and saved
        // data is matched to items by index.
        IGetFlag = new bool[Items.GetLength(0)];
        for (int i=0; i< IGetFlag.GetLength(0); i++)
        {
            IGetFlag[i] = false;
        }
    }

    private void Start()
    {
        if (SaveGameManager.Instance.LoadFlag)
        {
            if (Load())
            {
                CheckItemVisible();
            }
        }
    }

    public void Save()
    {
        for (int i = 0; i < Items.GetLength(0); i++)
        {
            IGetFlag[i] = !Items[i].activeSelf;
        }

        ES2.Save(IGetFlag, "IGetFlag" + SaveGameManager.Instance.SlotStr());
    }

    public bool Load()
    {
        bool loaded = false;
        bool[] savedFlags;
        string key = "IGetFlag" + SaveGameManager.Instance.SlotStr();
        if (ES2.Exists(key))
        {
            savedFlags = ES2.LoadArray<bool>(key);
            loaded = true;
            for (int i = 0; i < savedFlags.GetLength(0); i++)
            {
                IGetFlag[i] = savedFlags[i];
            }
        }
        return loaded;
    }
    public void CheckItemVisible()
    {
        for (int i = 0; i < Items.GetLength(0); i++)
        {
            // SetActive is called only for items whose state differs from the saved flag.
            if (Items[i].activeSelf != !IGetFlag[i])
            {
                Items[i].SetActive(!IGetFlag[i]);
            }
        }
    }
}
