/*
 * Runs a show when the player enters this trigger: it dims the lights, starts music and, two
 * seconds later, spawns clones of the TeddyB and TeddyP templates at the right and left begin
 * points. FixedUpdate then adds TeddySu more pairs about 1.5 s apart. Once the player is more than
 * 700 away from the first TeddyB clone, it destroys all clones, resets the lights and rearms.
 * isShowBegin blocks re-entry until that reset.
 */
using Opsive.ThirdPersonController.Input;
using Opsive.ThirdPersonController;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public partial class Event_TeddyShowBegin : MonoBehaviour
{
    public static Event_TeddyShowBegin Instance;
    private bool isShowBegin = false;
    private int TeddySu;
    private RigidbodyCharacterController m_RigidCC;
    private bool TeddyBegin;
    public bool TeddyShowed;
    private int TeddySuCnt;
    private float TeddyVisibleFrame;
    [SerializeField] private Transform BeginPointL;
    [SerializeField] private Transform BeginPointR;

    public Event_TeddyShowBegin()
    {
        // Number of extra pairs added after the first, so each show ends with four of each.
        TeddySu = 3;
        TeddyBs = new List<GameObject>();
        TeddyPs = new List<GameObject>();
    }

    void Awake()
    {
        Instance = this;
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Player")
        {
            return;
        }
        // Runs once per show: the lights dim, the BGM starts and ShowStart follows two seconds
        // later.
        if (!isShowBegin)
        {
            SystemManager.Instance.Play_BGM_TeddyShow();
            SystemManager.Instance.LightUpDown(new Color(0.2f, 0.2f, 0.2f, 1f), 1f);
            SystemManager.Instance.LightChanged = true;
            Invoke("ShowStart", 2);
            isShowBegin = true;
        }
    }
    private void ShowStart()
    {
        if (m_RigidCC != null)
        {
            TeddyB.transform.position = BeginPointR.position;

        }
        // Each template is configured and briefly activated so its clone inherits these component
        // states, then hidden again; only the clones stay visible.
        TeddyB.GetComponent<NavMeshAgentBridge>().enabled = false;
        TeddyB.GetComponent<NavMeshAgent>().enabled = false;
        TeddyB.GetComponent<CharacterAI>().enabled = true;
        TeddyB.GetComponent<Animator>().enabled = true;
        TeddyB.SetActive(true);
        TeddyBs.Add(Instantiate(TeddyB, BeginPointR.position, Quaternion.identity));
        TeddyB.SetActive(false);
        TeddyBs[0].SetActive(true);
        TeddyP.GetComponent<Animator>().enabled = true;
        TeddyP.SetActive(true);
        TeddyPs.Add(Instantiate(TeddyP, BeginPointL.position, Quaternion.identity));
        TeddyP.SetActive(false);
        TeddyPs[0].SetActive(true);
        TeddyBegin = true;
        // A nonzero start keeps the first FixedUpdate from duplicating at once, so the next pair
        // waits for the 1.5 s timer to wrap.
        TeddyVisibleFrame = 0.01f;
        Invoke("SpotLightVisible", 0.7f);
        // Turns this component on so FixedUpdate drives the spawning.
        enabled = true;
    }
    public void ClearTeddys()
    {
        // Each clone leaves the battle count, is deactivated and destroyed; the lists are emptied
        // afterwards.
        for (int i = 0; i < TeddyBs.Count; i++)
        {
            SystemManager.Instance.BattleCntAdd(TeddyBs[i], false);
            TeddyBs[i].SetActive(false);
            Destroy(TeddyBs[i]);
        }
        for (int i = 0; i < TeddyPs.Count; i++)
        {
            SystemManager.Instance.BattleCntAdd(TeddyPs[i], false);
            TeddyPs[i].SetActive(false);
            Destroy(TeddyPs[i]);
        }
        TeddyBs.Clear();
        TeddyPs.Clear();
    }
    void FixedUpdate()//PauseGameIDと関連させずに移動
    {
        if (TeddyBegin && TeddySuCnt < TeddySu)
        {
            // Duplicates only on the step right after the timer wraps to exactly 0. For example,
            // at 0.02 s steps the timer passes 1.5 after about 76 additions, so a pair appears
            // roughly every 76 steps (about 1.52 s).
            if (TeddyVisibleFrame == 0)
            {
                TeddyBDuplicate();
                TeddyPDuplicate();
                TeddySuCnt++;
                if (TeddySuCnt >= TeddySu)
                {
                    TeddyBegin = false;
                    TeddyShowed = true;
                }

            }
            TeddyVisibleFrame += Time.deltaTime;
            if (TeddyVisibleFrame > 1.5f)
            {
                TeddyVisibleFrame = 0;
            }
        }
        // Teardown triggers when the player is more than 700 away from the first TeddyB clone;
        // resetting TeddySuCnt and isShowBegin lets the next entry restart the show.
        if (TeddyShowed && SystemManager.Instance.GetDistancePlayer(TeddyBs[0].transform.position) > 700)
        {
            this.ClearTeddys();
            TeddyShowed = false;
            isShowBegin = false;
            Event_TeddyShowExitLightReset.Instance.LightReset();
            TeddySuCnt = 0;
        }
    }
    void TeddyBDuplicate()
    {        
        GameObject ob = Instantiate(TeddyB, BeginPointR.position, Quaternion.identity);
        ob.GetComponent<Animator>().enabled = true;//呼び出しより先に
        ob.SetActive(true);
        CharacterStatus CS = ob.GetComponent<CharacterStatus>();
        // The suffix is the list count before the add, so the later clones are numbered 1, 2 and
        // 3, while the first clone keeps the template name.
        CS.Name = CS.Name + TeddyBs.Count.ToString();
        TeddyBs.Add(ob);
    }
    void TeddyPDuplicate()
    {
        GameObject ob = Instantiate(TeddyP, BeginPointL.position, Quaternion.identity);
        ob.GetComponent<Animator>().enabled = true;//呼び出しより先に
        ob.SetActive(true);
        CharacterStatus CS = ob.GetComponent<CharacterStatus>();
        CS.Name = CS.Name + TeddyPs.Count.ToString();
        TeddyPs.Add(ob);
    }
    void SpotLightVisible()
    {
        SystemManager.Instance.SpotLightShow.SetActive(true);
    }
    void SpotLightUnVisible()
    {
        SystemManager.Instance.SpotLightShow.SetActive(false);
    }
}
