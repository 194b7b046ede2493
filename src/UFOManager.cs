/*
 * Shows a UFO at a random spawn point during a game-time window, and clears a trophy when its
 * health runs out. CharacterBeginCheck decides whether to show or hide the UFO. CharacterShow
 * activates the UFO, registers its Health and re-enables Update after a short wait. Update polls
 * the registered health; at zero or below, it clears Event_UFO, sets GameClear, restores the main
 * BGM and disables itself. CharacterHide restores the main BGM, returns spawned robots to the pool
 * and hides the UFO.
 */
using Opsive.ThirdPersonController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class UFOManager : MonoBehaviour
{
    public static UFOManager Instance;
    public Transform ParentTrm;
    [SerializeField]
    public Transform[] UFO_RandomPoint;
    [SerializeField]
    private List<Health> m_Health = new List<Health>();
    [SerializeField]
    private int Max = 10;
    [SerializeField]
    public bool GameClear;
    private void Awake()
    {
        Instance = this;
    }
    public void CharacterBeginCheck()
    {
        // Shows the UFO when GameTime is above 72000 (20*60*60) or below 10800 (3*60*60). For
        // example, 80000 shows it, while 40000 hides a visible UFO.
        if (SystemManager.Instance.GameTime > (20 * 60 * 60) || SystemManager.Instance.GameTime < (3 * 60 * 60))
        {
            if (Showed == false)
            {
                // Update stays disabled through the 0.1 second wait in CharacterShow, so it cannot
                // scan m_Health before the UFO's Health is added.
                enabled = false;
                UFOObj.transform.position = UFO_RandomPoint[Random.Range(0, UFO_RandomPoint.GetLength(0))].transform.position;
                StartCoroutine(CharacterShow());
            }
        }
        else
        {
            if (Showed)
            {
                CharacterHide();
            }
        }
    }
    /// <summary>
    /// UFOを出現させる
    /// </summary>
    /// <returns></returns>
    public IEnumerator CharacterShow()
    {
        Showed = true;

        UFOObj.SetActive(true);
        // One entry is added per show. CharacterHide clears the list, so show and hide cycles do
        // not pile up entries.
        m_Health.Add(UFOObj.GetComponent<Health>());
        yield return new WaitForSeconds(.1f);
        enabled = true;
    }
    public void CharacterHide()
    {
        SystemManager.Instance.Play_BGM_Main();
        for (int i = 0; i < RobotS.Count; i++)
        {
            ObjectPool.Destroy(RobotS[i]);
        }
        RobotS.Clear();
        m_Health.Clear();
        UFOObj.SetActive(false);
        Showed = false;
    }
    public bool Showed;
    private void Update()
    {
        if (Showed == true)
        {
            // The health scan runs only on frames where SystemManager.FrameCnt is 0 or 15.
            if (SystemManager.FrameCnt == 0 || SystemManager.FrameCnt == 15)
            {
                if (GameClear == false)
                {
                    for (int i = 0; i < m_Health.Count; i++)
                    {
                        if (m_Health[i].CurrentHealth <= 0)
                        {
                            Debug.Log("Trophy m_Health.Count " + m_Health.Count + " i" + i);
                            Debug.Log("TrophyClear " + i);
                            TrophyManager.Instance.MissionClear(Trophy.ID.Event_UFO);
                            GameClear = true;
                            enabled = false;
                            SystemManager.Instance.Play_BGM_Main();
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
        }
    }
}
