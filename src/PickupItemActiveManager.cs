using UnityEngine;

public partial class PickupItemActiveManager : MonoBehaviour
{
    public static PickupItemActiveManager Instance;

    bool[] IGetFlag;

    void Awake()
    {
        Instance = this;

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
        bool check = false;
        bool[] Obj;
        string key = "IGetFlag" + SaveGameManager.Instance.SlotStr();
        if (ES2.Exists(key))
        {
            Obj = ES2.LoadArray<bool>(key);
            check = true;
            for (int i = 0; i < Obj.GetLength(0); i++)
            {
                IGetFlag[i] = Obj[i];
            }
        }
        return check;
    }
    public void CheckItemVisible()
    {
        for (int i = 0; i < Items.GetLength(0); i++)
        {
            if (Items[i].activeSelf != !IGetFlag[i])
            {
                Items[i].SetActive(!IGetFlag[i]);
            }
        }
    }
}
