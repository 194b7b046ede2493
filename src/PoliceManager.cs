/*
 * Sends police reinforcements when an officer dies, and makes existing officers chase an attacker.
 * PoliceDie picks spawn points by the player's place and position, then sends up to two idle
 * patrol cars. It reuses up to two fallen officers from PoliceObjs or, if none can be reused,
 * creates a new pair through a coroutine. PoliceCnt limits how many deaths bring reinforcements
 * until ResetPoliceMaxCnt refills it. ClearPolice later destroys dead officers that are far from
 * the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Opsive.ThirdPersonController;
using EVP;
using Pathfinding;

public partial class PoliceManager : MonoBehaviour
{
    public static PoliceManager Instance;

    [SerializeField]
    Transform[] SpawnPoint;
    [SerializeField]
    Transform[] SpawnPointSchool;
    [SerializeField]
    Transform[] SpawnPointKoban;

    int PoliceCntMax = 4;
    /// <summary>
    /// Remaining reinforcement calls; with the default of 4, the first three deaths bring help and
    /// the fourth returns early.
    /// </summary>
    int PoliceCnt = 4;
    /// <summary>
    /// Counts how often a new pair was needed; with PoolMax 3 only the first two such calls create
    /// officers, after which none are made.
    /// </summary>
    int PolicePoolCnt;
    int PoolMax = 3;

    List<int> DeleteCarID = new List<int>();
    List<float> DeleteCarTime = new List<float>();

    int PatoCnt;

    public PoliceManager()
    {
        PoliceObjs = new List<GameObject>();
    }
    private void Awake()
    {
        Instance = this;
    }

    public void ResetPoliceMaxCnt()
    {
        PoliceCnt = PoliceCntMax;
    }

    public void PoliceDie(GameObject attacker)
    {
        Transform patoCarTrm; Transform policeManTrm; Transform policeWomanTrm;
        // Inside any school area, and anywhere outside the rectangle Mx 59.3 to 115 and Mz -191 to
        // -117, the school spawn points are used; inside that rectangle the Koban points are used.
        if(SystemManager.Instance.m_CharaPlace == SystemManager.PlaceID.SchoolIn 
            || SystemManager.Instance.m_CharaPlace == SystemManager.PlaceID.SchoolGym 
            || SystemManager.Instance.m_CharaPlace == SystemManager.PlaceID.SchoolGround)
        {
            patoCarTrm = SpawnPointSchool[0]; policeManTrm = SpawnPointSchool[1]; policeWomanTrm = SpawnPointSchool[2];
        }
        else if(SystemManager.Instance.Mx > 59.3 && SystemManager.Instance.Mz > -191 && SystemManager.Instance.Mx < 115 && SystemManager.Instance.Mz < -117)
        {
            patoCarTrm = SpawnPointKoban[0]; policeManTrm = SpawnPointKoban[1]; policeWomanTrm = SpawnPointKoban[2];
        }
        else
        {
            patoCarTrm = SpawnPointSchool[0]; policeManTrm = SpawnPointSchool[1]; policeWomanTrm = SpawnPointSchool[2];
        }   

          
        PoliceCnt -= 1;
        if (PoliceCnt <= 0) return;

        // Kept in a field because the coroutine creates the second officer 1.5 seconds later and
        // still needs the attacker.
        Attacker = attacker;
        PatoCarMake(attacker, patoCarTrm);
        bool Maked = false;
        int cnt = 0;
        for (int i = 0; i < PoliceObjs.Count; i++)
        {
            // An officer whose RagdollCount is at least 5 is treated as reusable; the first one
            // respawns at the policeman point and the second at the policewoman point.
            if (PoliceObjs[i].GetComponent<RagdollGenerater>().RagdollCount >= 5f)
            {
                if (cnt == 0) PoliceObjs[i].GetComponent<CharacterRespawner>().SpawnLocal(policeManTrm.position, policeManTrm.rotation);
                if (cnt == 1) PoliceObjs[i].GetComponent<CharacterRespawner>().SpawnLocal(policeWomanTrm.position, policeWomanTrm.rotation);
                CharacterAI AI = PoliceObjs[i].GetComponent<CharacterAI>();
                AI.enabled = true;
                AI.ChangeMoveMode(CharacterAI.MoveMode.Attack);
                AI.AttackerAdd(Attacker);
                AI.ShootableWeaponFlag = true;
                ChatSet(PoliceObjs[i]);
                cnt++;
                Maked = true;
                if (cnt >= 2) break;
            }
        }
        if (cnt == 0)
        {
            PolicePoolCnt += 1;
            if (PolicePoolCnt < PoolMax)
            {
                StartCoroutine(StartPoliceMake(policeManTrm, policeWomanTrm));
                Maked = true;
            }
        }

        //警察の応援到着
        if (Maked)
        {
            // The message text is looked up through Localize using the Japanese string as the key.
            SystemManager.Instance.MessageAdd(SingletonMonoBehaviour<Localize>.Instance.FindKey("警察の増援が来た！注意！"));
        }
    }
    IEnumerator StartPoliceMake(Transform PoliceManTrm, Transform PoliceWomanTrm)
    {
        PoliceManMake(PoliceManTrm);

        // The two officers are created 1.5 seconds apart rather than in the same frame.
        yield return new WaitForSeconds(1.5f);

        PoliceWomanMake(PoliceWomanTrm);
    }
    bool PatoCarMake(GameObject attacker, Transform trm )
    {
        bool Maked = false;
        
        int cnt = 0;
        for (int i = 0; i < PatoCars.GetLength(0); i++)
        {
            if (PatoCars[i].activeSelf) continue;
            // The first inactive car goes to the chosen spawn point and the second to
            // SpawnPoint[0]; active cars are skipped because they are already in use.
            if (cnt == 0) PatoCars[i].transform.SetPositionAndRotation(trm.position, Quaternion.identity);
            if (cnt == 1) PatoCars[i].transform.SetPositionAndRotation(SpawnPoint[0].position, Quaternion.identity);
            PatoCars[i].GetComponent<AgentController>().SetNewTarget(attacker.transform);
            PatoCars[i].SetActive(true);
            cnt++;
            Maked = true;
            SystemManager.Instance.BattleCntAdd(PatoCars[i], true);
            CarHealth health = PatoCars[i].GetComponent<CarHealth>();
            // A pooled car whose health is at zero is restored before it drives out.
            if (health.CurrentHealth <= 0f) RepairPatoCar(PatoCars[i]);
            if (cnt >= 2) break;
        }
        return Maked;
    }

    void PoliceManMake(Transform trm)
    {
        // The template is activated only for the copy, so the new officer starts active, and is
        // then made inactive again so the template itself stays hidden.
        PoliceMan.SetActive(true);
        var police = Instantiate(PoliceMan, trm.position, Quaternion.identity);
        CharacterAI AI = police.GetComponent<CharacterAI>();
        AI.ChangeMoveMode(CharacterAI.MoveMode.Attack);
        AI.AttackerAdd(Attacker);
        AI.ShootableWeaponFlag = true;
        // Only the policeman copy sets WakeupON to false.
        AI.WakeupON = false;
        police.transform.SetParent(PoliceParent.transform);
        ChatSet(police);
        PoliceMan.SetActive(false);
        PoliceObjs.Add(police);
    }
    void PoliceWomanMake(Transform trm)
    {
        PoliceWoman.SetActive(true);
        var police = Instantiate(PoliceWoman, trm.position, Quaternion.identity);
        CharacterAI AI = police.GetComponent<CharacterAI>();
        AI.ChangeMoveMode(CharacterAI.MoveMode.Attack);
        AI.AttackerAdd(Attacker);
        AI.ShootableWeaponFlag = true;
        police.transform.SetParent(PoliceParent.transform);
        ChatSet(police);
        PoliceWoman.SetActive(false);
        PoliceObjs.Add(police);
    }
    void ChatSet(GameObject obj)
    {
        ChatEvent chatEvent = obj.GetComponent<ChatEvent>();
        chatEvent.str_Aisatu = "平和を乱すやつは許さないよ！";
    }

    /// <summary>
    /// 警官を追跡させる
    /// </summary>
    public bool KeikanChase(bool Near, GameObject attacker)
    {
        bool Enable = false;
        for (int i = 0; i < StudentManager.Instance.Polices.GetLength(0); i++)
        {
            if (StudentManager.Instance.Polices[i].GetComponent<Health>().CurrentHealth > 0)
            {
                // When Near is false every living officer chases; when it is true, only those
                // within 200 of the player do.
                if ( !Near
                    || SystemManager.Instance.GetDistancePlayer(StudentManager.Instance.Polices[i].transform.position) <= 200f)
                {
                    ChangeChaseMode(StudentManager.Instance.Polices[i], attacker);
                    Enable = true;
                }

            }
        }
        return Enable;
    }
    void ChangeChaseMode(GameObject obj,GameObject attacker)
    {
        CharacterAI AI = obj.gameObject.GetComponent<CharacterAI>();
        if (AI != null)
        {
            // The health check is repeated here so that callers other than KeikanChase cannot send
            // a dead officer after the attacker.
            if (AI.GetComponent<Health>().CurrentHealth <= 0) return;
            AI.AttackerAdd(attacker);
            AI.ChangeMoveMode(CharacterAI.MoveMode.Attack);

            //セリフ
            ChatEvent c = AI.gameObject.GetComponent<ChatEvent>();
            c.str_Aisatu = SingletonMonoBehaviour<Localize>.Instance.FindChat("平和を乱すやつは許さないよ！");
            c.Chat(c.str_Aisatu, 20);
        }
    }

    public void ClearPolice()
    {
        for (int i = 0; i < PoliceObjs.Count; i++)
        {
            //800m離れてたら削除
            if (SystemManager.Instance.GetDistancePlayer(PoliceObjs[i].transform.position) > 800f 
                && PoliceObjs[i].GetComponent<Health>().CurrentHealth <= 0)
            {
                Destroy(PoliceObjs[i]);
                PoliceObjs.RemoveAt(i);
                // Stepping back keeps the entry that moved into slot i after RemoveAt from being
                // skipped.
                i--;
            }
        }
    }
    public void RepairPatoCar(GameObject cobj)
    {
        VehicleDamage vd = cobj.GetComponent<VehicleDamage>();
        if (vd != null) vd.Repair();
        CarHealth health = cobj.GetComponent<CarHealth>();
        if (health != null) health.Heal(health.MaxHealth);

        //パトカーが燃えてるみたいだから
        Rigidbody rb = cobj.GetComponent<Rigidbody>();
        // Velocity and spin are cleared and the body is made non-kinematic, so a repaired car
        // starts at rest and is driven by physics again.
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        rb.ResetInertiaTensor();
        rb.isKinematic = false;

        VehicleController vc = cobj.GetComponent<VehicleController>();
        if (vc != null) vc.enabled = true;
        CarAttack ca = cobj.GetComponent<CarAttack>();
        if (ca != null) ca.enabled = true;

        // The car is given back its driving, attack and siren components; AgentController is
        // required here, while the other components are optional.
        AgentController ac = cobj.GetComponent<AgentController>();
        ac.enabled = true;
        AICarDriver aic = cobj.GetComponent<AICarDriver>();
        if (aic != null) aic.enabled = true;

        AgentPolice ap = cobj.GetComponent<AgentPolice>();
        if(ap != null)
        {
            ap.PlaySiren();
            ap.enabled = true;
        }
    }
}
