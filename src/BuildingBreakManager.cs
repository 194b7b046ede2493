/*
 * Spawns a hostile character beside a spawn point when StartEvent is called, and DestroyMob
 * destroys every spawned one. The CharaObj template is hidden at Start and cloned, and the clones
 * are tracked in DestroyObj until they are removed.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class BuildingBreakManager : MonoBehaviour
{
    public static BuildingBreakManager Instance;
    [SerializeField] private Transform SpawnPoint;

    public BuildingBreakManager()
    {
        DestroyObj = new List<GameObject>();
    }
    //本来は各オブジェクトがマネージャを呼ぶ設計だが楽そうなのでマネージャで処理
    void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        CharaObj.SetActive(false);
    }
    public void StartEvent(GameObject attacker)
    {
        MakeMob(attacker);
    }
    void MakeMob(GameObject attacker)
    {
        // The clone appears 2 units along -x from the spawn point, attacks the player's character
        // in Attack mode and says a localized chat line.
        Vector3 Pos = SpawnPoint.position;
        Pos.x = Pos.x - 2;
        DestroyObj.Add(Instantiate(CharaObj, Pos, Quaternion.identity));
        DestroyObj[DestroyObj.Count - 1].SetActive(true);
        DestroyObj[DestroyObj.Count - 1].GetComponent<CharacterAI>().AttackerAdd(SystemManager.Instance.m_Character);
        DestroyObj[DestroyObj.Count - 1].GetComponent<CharacterAI>().ChangeMoveMode(CharacterAI.MoveMode.Attack);
        DestroyObj[DestroyObj.Count - 1].GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("このクズめ！"), 50f);
    }
    public void DestroyMob()
    {
        for (int i = 0; i < DestroyObj.Count; i++)
        {
            Destroy(DestroyObj[i]);
        }
        DestroyObj.Clear();
    }
}
