/*
 * Drives a top-down radar map. Show toggles the map camera and its canvas against the
 * touch-control canvas. On opening, it places the camera 100 units above the player and a player
 * marker 90 units above, then puts one pooled enemy marker 50 units above each entry in the
 * current character's BattleObj list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class MapCamera : MonoBehaviour
{
    public static MapCamera Instance;
    public List<GameObject> MarkEnemys = new List<GameObject>();
    public List<GameObject> MarkLovers = new List<GameObject>();
    [SerializeField]
    Transform MarkParent;
    int MakeMax;
    private int Frame;

    void Awake()
    {
        Instance = this;

        // The map camera and canvas both start hidden. Show(true) is what reactivates them.
        gameObject.SetActive(false);
        MapCanvas.SetActive(false);
    }

    public void Show(bool bl)
    {
        AMenu.mInstance.showRateCenter(3);
        SystemManager.Instance.ShowCF2Canvas(!bl);
        gameObject.SetActive(bl);
        MapCanvas.SetActive(bl);
        if (bl == true)
        {
            SystemManager.Instance.BattleCheckBGM();
            CameraPosRefresh();
            EnemyPosMake();
            Frame = 0;
        }
        else
        {
            // Closing the map sets timeScale back to 1, whatever paused the game earlier.
            Time.timeScale = 1f;
        }
    }

    public void CameraPosRefresh()
    {
        transform.position = SystemManager.Instance.m_Character.transform.position + new Vector3(0, 100f, 0);
        MarkGreen.transform.SetPositionAndRotation(SystemManager.Instance.m_Character.transform.position + new Vector3(0, 90f, 0), SystemManager.Instance.m_Character.transform.rotation);
    }

    public void EnemyPosMake()
    {
        int char_num = SystemManager.Instance.m_CharaNum;
        MakeMax = SystemManager.Instance.BattleObj[char_num].List.Count;
        // The marker pool grows only as far as needed, so existing markers are reused on each
        // refresh.
        if (MarkEnemys.Count < MakeMax)
        {
            int makeCount = MakeMax - MarkEnemys.Count;
            for (int i = 0; i < makeCount; i++)
            {
                MarkEnemys.Add(Instantiate(MarkEnemy, MarkParent));
            }
        }

        for (int i = 0; i < MarkEnemys.Count; i++)
        {
            if (MakeMax <= i)
            {
                Destroy(MarkEnemys[i]);
                MarkEnemys.RemoveAt(i);
                // Stepping back after RemoveAt keeps the loop from skipping the marker that
                // shifted into index i. For example, with 5 markers and 3 enemies, indices 3 and 4
                // are destroyed.
                i--;
            }
            else
            {
                MarkEnemys[i].transform.position = SystemManager.Instance.BattleObj[char_num].List[i].transform.position + new Vector3(0, 50f, 0);
                MarkEnemys[i].transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));
            }
        }
    }

    public void LoverPosMake()
    {
    }
}
