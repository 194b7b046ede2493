/*
 * Holds police templates, spawned officers, patrol cars and the chase target; Update acts on each
 * raised HumanConveniRunaway flag, posting a localized warning when KeikanChase succeeds for the
 * player and otherwise calling PoliceDie.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class PoliceManager
{
    //警官の元と、出した警官
    [SerializeField] GameObject PoliceMan;
    [SerializeField] GameObject PoliceWoman;
    [SerializeField] GameObject PoliceParent;
    List<GameObject> PoliceObjs;

    [SerializeField] GameObject[] PatoCars;

    //追いかける相手
    GameObject Attacker;

    //店が襲われた（HumanConveniRunaway）：通報して近くの警官が追いかける、いなければ増援
    void Update()
    {
        if (!SystemManager.Instance.HumanConveniRunaway) return;
        // Cleared at once so a single raised flag is handled only once.
        SystemManager.Instance.HumanConveniRunaway = false;
        GameObject player = SystemManager.Instance.m_Character;
        if (KeikanChase(true, player))
        {
            SystemManager.Instance.MessageAdd(SingletonMonoBehaviour<Localize>.Instance.FindKey("警察に通報された！注意！"));
        }
        else
        {
            PoliceDie(player);
        }
    }
}
