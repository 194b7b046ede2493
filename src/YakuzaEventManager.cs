/*
 * Singleton that fills a yakuza compound by cloning the YakuzaObj template: two patrollers after
 * start, then room waves from MakeMob, whose clones are recorded in DestroyObj with ObjCnt as the
 * next free slot. The template is active only while clones are made, and its patrol and move-mode
 * settings at that moment carry into each clone. EnterJimusyo and EnterKumityoShitsu make the
 * office and boss-room spawns one-shot until they are cleared. DestroyMob, DestroyAI and
 * YakuzaAIChangeToAttacker walk DestroyObj from index 0 and stop at the first null, so entries
 * must stay contiguous.
 */
using Opsive.ThirdPersonController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class YakuzaEventManager : MonoBehaviour
{
    public enum Place
    {
        Out,
        Genkan,
        Hiroma,
        Jimusyo,
        Rouya,
        Kumityo
    }

    public Transform[] SpawnPointOut;
    public Transform[] SpawnPointGenkan;
    public Transform[] SpawnPointHiroma;
    public Transform[] SpawnPointJimusyo;
    public Transform[] SpawnPointRouya;
    public Transform[] SpawnPointKumityouShitsu;

    [System.NonSerialized]
    public static YakuzaEventManager Instance;

    public bool EnterKumityoShitsu = false;
    bool EnterJimusyo = false;
    private Health m_HealthKumityo;

    /// <summary>
    /// Counts up across all waves until DestroyMob resets it, so DestroyObj must hold every clone
    /// spawned in between.
    /// </summary>
    int ObjCnt;
    bool WeaponRespawnBegin = false;
    private void Awake()
    {
        Instance = this;

    }
    // Start is called before the first frame update
    void Start()
    {
        KumityouObj.SetActive(false);
        YakuzaRouya_SetActive(false);
        // GetComponent also finds components on inactive objects, so the boss Health can be cached
        // while the boss is hidden.
        m_HealthKumityo = KumityouObj.GetComponent<Health>();


        YakuzaObj.SetActive(false);
        // Invoked by name after two seconds; renaming MakeYakuzaPatrol breaks it.
        Invoke("MakeYakuzaPatrol", 2);
    }

    /// <summary>
    /// ヤクザの生産開始(ゲーム起動時)
    /// </summary>
    void MakeYakuzaPatrol()
    {
        Quaternion rotation;
        rotation = Quaternion.identity;
        Vector3 Yakuzapos = YakuzaObj.transform.position;
        YakuzaObj.SetActive(true);
        YakuzaObj.GetComponent<CharacterAI>().NavMeshSwitch(true, true);
        // The template name is localized once here, so every later clone starts from the localized
        // name.
        YakuzaObj.GetComponent<CharacterStatus>().Name = SingletonMonoBehaviour<Localize>.Instance.FindName(YakuzaObj.GetComponent<CharacterStatus>().Name);
        for (int i = 0; i < 2; i++)
        {
            //Yakuza作成
            GameObject Yakuza = Instantiate(YakuzaObj, Yakuzapos, rotation);
            // Each clone is placed before the offset, so the two patrollers stand at the template
            // position and at 2 units along x and 4 along z from it.
            Yakuzapos.x += 2.0f;
            Yakuzapos.z += 4.0f;
            CharacterStatus Yakuza_CharacterStatus = Yakuza.GetComponent<CharacterStatus>();
            // Unity clone names already end in (Clone), so this reads like ...(Clone)1. These
            // clones are not stored in DestroyObj, so DestroyMob leaves them alone.
            Yakuza_CharacterStatus.Name = Yakuza_CharacterStatus.Name + string.Empty + (i + 1);
            Yakuza.name = Yakuza.name + string.Empty + (i + 1);
        }
        YakuzaObj.SetActive(false);
    }

    // 何かのColliderを感知した時
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Player")
        {
            return;
        }
        // A filled first slot or a positive ObjCnt means a wave exists. After DestroyMob, ObjCnt
        // is 0 and the destroyed objects compare equal to null, so the wave can spawn again.
        if (DestroyObj[0] != null || ObjCnt > 0)
        {
            return;
        }
        Debug.Log("広間の手前Trigger：敵作成 ObjCnt=" + ObjCnt);
        //ネガイ巡回ストップ
        YakuzaObj.GetComponent<CharacterAI>().Patrol = false;
        YakuzaObj.GetComponent<CharacterAI>().isMoveMode = CharacterAI.MoveMode.Defend;
        YakuzaObj.GetComponent<CharacterAI>().NavMeshSwitch(true, true);
        // Started by name with an object argument, so the coroutine name and parameter type must
        // stay as they are.
        StartCoroutine("MakeMob", Place.Hiroma);

    }

    /// <summary>
    /// 表示・作成(LOOPサポート)
    /// </summary>
    IEnumerator MakeMob(Place place)
    {
        Quaternion rotation;
        rotation = Quaternion.identity;
        YakuzaObj.SetActive(true);

        //広間
        if (place == Place.Hiroma)
        {
            for (int i = 0; i < SpawnPointHiroma.GetLength(0); i++)
            {
                Vector3 Yakuzapos = SpawnPointHiroma[i].position;
                //各ポイントに5体
                for (int j = 0; j < 5; j++)
                {
                    // On day 0 the continue skips all five spawns at points 2 and 3, so four
                    // points give 10 clones instead of 20.
                    if (SystemManager.Instance.day == 0 && (i == 2 || i == 3))
                    {
                        continue;
                    }
                    //ソファオブジェクト横
                    if (i == 0 || i == 2)
                    {
                        // The offset comes before each spawn, so a point at x = 10 gives clones at
                        // 8, 6, 4, 2 and 0; points beyond index 3 stack all five on one spot.
                        Yakuzapos.x -= 2.0f;
                    }
                    if (i == 1 || i == 3)
                    {
                        Yakuzapos.x += 2.0f;
                    }
                    //Yakuza作成
                    DestroyObj[ObjCnt] = Instantiate(YakuzaObj, Yakuzapos, rotation);
                    DestroyObj[ObjCnt].GetComponent<CharacterAI>().ChangeMoveMode(CharacterAI.MoveMode.Attack);
                    DestroyObj[ObjCnt].SetActive(true);
                    ObjCnt++;
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }


        //事務所はプレイヤーが入った時だけ敵が生産される
        if (place == Place.Jimusyo && EnterJimusyo == false)
        {
            // Set before spawning, so the office wave is made once until Reset clears the flag.
            EnterJimusyo = true;
            //事務所 
            for (int i = 0; i < SpawnPointJimusyo.GetLength(0); i++)
            {
                Vector3 Yakuzapos = SpawnPointJimusyo[i].position;

                //Yakuza作成
                DestroyObj[ObjCnt] = Instantiate(YakuzaObj, Yakuzapos, rotation);
                DestroyObj[ObjCnt].SetActive(true);
                CharacterAI Yakuza_CharacterAI = DestroyObj[ObjCnt].GetComponent<CharacterAI>();
                Yakuza_CharacterAI.Agent_Target = SystemManager.Instance.m_Character.transform;
                Yakuza_CharacterAI.ChangeMoveMode(CharacterAI.MoveMode.Attack);
                ObjCnt++;
                yield return new WaitForSeconds(0.05f);
            }
        }

        if (place == Place.Jimusyo)
        {
            // Runs on every office entry, not only the first.
            WeaponYakuzaRespawn();
        }


        //組長室 （一回でもプレイヤーが入ったら表示オンのまま） 
        if (place == Place.Kumityo)
        {
            // Cleared by Reset and by leaving the Hiroma area; after that, the boss room is set up
            // again.
            if (EnterKumityoShitsu == false)
            {
                Debug.Log("Kumityo Visible");
                EnterKumityoShitsu = true;

                //組長の復活
                if (m_HealthKumityo.CurrentHealth <= 0)
                {
                    // A dead boss is respawned at its start position before it is shown.
                    KumityouObj.GetComponent<CharacterRespawner>().SpawnStartPosition();
                }




                //組長部屋に出現
                KumityouObj.SetActive(true);
                CharacterAI BossKumityo_CharacterAI = KumityouObj.GetComponent<CharacterAI>();
                //ターゲットセット
                BossKumityo_CharacterAI.Agent_Target = SystemManager.Instance.m_Character.transform;
                BossKumityo_CharacterAI.ChangeMoveMode(CharacterAI.MoveMode.Attack);
                //ナビメッシュ処理ON
                BossKumityo_CharacterAI.NavMeshSwitch(true, true);

                //組長室
                for (int i = 0; i < SpawnPointKumityouShitsu.GetLength(0); i++)
                {
                    Vector3 Yakuzapos = SpawnPointKumityouShitsu[i].position;

                    //Yakuza作成
                    DestroyObj[ObjCnt] = Instantiate(YakuzaObj, Yakuzapos, rotation);
                    DestroyObj[ObjCnt].SetActive(true);
                    CharacterAI Yakuza_CharacterAI = DestroyObj[ObjCnt].GetComponent<CharacterAI>();
                    //ターゲットセット
                    Yakuza_CharacterAI.Agent_Target = SystemManager.Instance.m_Character.transform;
                    Yakuza_CharacterAI.ChangeMoveMode(CharacterAI.MoveMode.Attack);
                    ObjCnt++;
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }

        //ネガイ巡回スタート
        YakuzaObj.GetComponent<CharacterAI>().Patrol = true;
        // Reached after any branch, so when a pass ends the template has patrol on, Goto set and
        // is inactive.
        YakuzaObj.GetComponent<CharacterAI>().ChangeMoveMode(CharacterAI.MoveMode.Goto);

        YakuzaObj.SetActive(false);

        yield break;
    }

    /// <summary>
    /// ヤクザ達のアイテムの有無を確認・ある場所Respawn・なし場所DestroyKent
    /// （片方だけ実行で、実行後はCoの実行処理をfalseに変更）
    /// </summary>
    public void WeaponYakuzaRespawn()
    {
        // WeaponRespawnBegin stays true while a pass runs, so calls made during it are ignored;
        // six weapons take about 0.6 seconds.
        if (!WeaponRespawnBegin)
        {
            StartCoroutine(WeaponYakuzaRespawnStart());
        }
    }
    IEnumerator WeaponYakuzaRespawnStart()
    {

        //スタート
        WeaponRespawnBegin = true;
        Debug.Log("WeaponYakuzaRespawn");
        //スタンバイ
        for (int i = 0; i < YakuzaWeapons.GetLength(0); i++)
        {

            //武器無しの場合の復活
            if (!YakuzaWeapons[i].activeSelf)
            {
                //所持の場合武器は復活をしない
                if ((YakuzaWeapons[i].name.IndexOf("Katana") >= 0 && SaveGameManager.Instance.HasKatana[SystemManager.Instance.m_CharaNum] < 0) ||
                    (YakuzaWeapons[i].name.IndexOf("Pistol") >= 0 && SaveGameManager.Instance.HasPistol[SystemManager.Instance.m_CharaNum] < 0) ||
                    (YakuzaWeapons[i].name.IndexOf("Rocket") >= 0 && SaveGameManager.Instance.HasRocketLauncher[SystemManager.Instance.m_CharaNum] < 0) ||
                    (YakuzaWeapons[i].name.IndexOf("Shotgun") >= 0 && SaveGameManager.Instance.HasShotGun[SystemManager.Instance.m_CharaNum] < 0) ||
                    (YakuzaWeapons[i].name.IndexOf("Assault") >= 0 && SaveGameManager.Instance.HasAssaultRifle[SystemManager.Instance.m_CharaNum] < 0) ||
                    (YakuzaWeapons[i].name.IndexOf("Sniper") >= 0 && SaveGameManager.Instance.HasSniperRifle[SystemManager.Instance.m_CharaNum] < 0)
                    )
                {
                    // A weapon's type is matched by substring of its object name. A negative Has
                    // entry for the current character counts as not owned, so an inactive, unowned
                    // weapon is spawned again.
                    YakuzaWeapons[i].GetComponent<Respawner>().Spawn();
                }
            }
            else
            {
                //武器所持の場合を消す
                if ((YakuzaWeapons[i].name.IndexOf("Katana") >= 0 && SaveGameManager.Instance.HasKatana[SystemManager.Instance.m_CharaNum] >= 0) ||
                    (YakuzaWeapons[i].name.IndexOf("Pistol") >= 0 && SaveGameManager.Instance.HasPistol[SystemManager.Instance.m_CharaNum] >= 0) ||
                    (YakuzaWeapons[i].name.IndexOf("Rocket") >= 0 && SaveGameManager.Instance.HasRocketLauncher[SystemManager.Instance.m_CharaNum] >= 0) ||
                    (YakuzaWeapons[i].name.IndexOf("Shotgun") >= 0 && SaveGameManager.Instance.HasShotGun[SystemManager.Instance.m_CharaNum] >= 0) ||
                    (YakuzaWeapons[i].name.IndexOf("Assault") >= 0 && SaveGameManager.Instance.HasAssaultRifle[SystemManager.Instance.m_CharaNum] >= 0) ||
                    (YakuzaWeapons[i].name.IndexOf("Sniper") >= 0 && SaveGameManager.Instance.HasSniperRifle[SystemManager.Instance.m_CharaNum] >= 0))
                {

                    // An active weapon whose type is owned (entry 0 or more) is hidden; names
                    // matching none of the six keywords are left untouched.
                    YakuzaWeapons[i].SetActive(false);
                }

            }



            yield return new WaitForSeconds(0.1f);
        }
        //エンド
        WeaponRespawnBegin = false;

        yield break;
    }

    public void Yakuza_SetActive(Place place)
    {
        // Patrol is switched off before MakeMob copies the template, and MakeMob turns it back on
        // when done.
        YakuzaObj.GetComponent<CharacterAI>().Patrol = false;
        StartCoroutine("MakeMob", place);
    }

    public void YakuzaRouya_SetActive(bool bl)
    {
        for (int i = 0; i < YakuzaObj_Rouya.GetLength(0); i++)
        {
            YakuzaObj_Rouya[i].SetActive(bl);
        }
    }



    //YakuzaFourSpawnerオブジェクトを消す
    public void DestroyMob()
    {
        // Resetting to 0 makes the next wave overwrite DestroyObj from its first slot.
        ObjCnt = 0;
        for (int i = 0; i < DestroyObj.GetLength(0); i++)
        {
            if (DestroyObj[i] == null)
            {
                break; ;
            }
            // Deactivating hides the clone at once, because Destroy with delay 0 removes it only
            // at the end of the frame.
            DestroyObj[i].SetActive(false);
            Destroy(DestroyObj[i], 0);
        }
    }

    //YakuzaFourSpawnerオブジェクトのAIを止める
    public void DestroyAI()
    {
        for (int i = 0; i < DestroyObj.GetLength(0); i++)
        {
            if (DestroyObj[i] == null)
            {
                // The logged index equals the number of clones processed.
                Debug.Log("DestroyAI=" + i);
                break;
            }

            CharacterAI YakuzaCAI = DestroyObj[i].GetComponent<CharacterAI>();
            YakuzaCAI.loopWait = 5000;

            Animator ani = DestroyObj[i].GetComponent<Animator>();
            ani.enabled = false;

            // GetComponentsInParent includes this object's own colliders as well as those of its
            // parents.
            SphereCollider[] SCs = DestroyObj[i].GetComponentsInParent<SphereCollider>();
            foreach (var sc in SCs)
            {
                sc.enabled = false;
            }
        }
    }


    //ヤクザをプレイヤーへの攻撃に変更
    public void YakuzaAIChangeToAttackerStart()
    {
        StartCoroutine("YakuzaAIChangeToAttacker");
    }
    IEnumerator YakuzaAIChangeToAttacker()
    {
        for (int i = 0; i < DestroyObj.GetLength(0); i++)
        {
            if (DestroyObj[i] == null)
            {
                break;
            }

            CharacterAI YakuzaCAI = DestroyObj[i].GetComponent<CharacterAI>();
            // Clones already chasing or dead are skipped without a wait; each changed clone is
            // followed by a 0.05-second pause.
            if (YakuzaCAI.isMoveMode == CharacterAI.MoveMode.Chase ||
                DestroyObj[i].gameObject.GetComponent<CharacterHealth>().CurrentHealth <= 0)
            {
                continue;
            }
            YakuzaCAI.Agent_Target = SystemManager.Instance.m_Character.transform;
            YakuzaCAI.ChangeMoveMode(CharacterAI.MoveMode.Attack);
            YakuzaCAI.NavMeshSwitch(true, true);
            yield return new WaitForSeconds(0.05f);
        }

    }

    //事務所は毎回リセット(リスポーン・リセット用)
    public void Reset()
    {
        // Clearing both flags lets the next office and boss-room entries spawn their waves again.
        EnterKumityoShitsu = false;
        EnterJimusyo = false;
        Instance.KumityouObj.SetActive(false);
    }

}
