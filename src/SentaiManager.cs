/*
 * Shows and hides a group of two rangers and a set of enemies, depending on where the player is
 * (SystemManager Mx, My, Mz) and on SystemManager.GameTime. CharacterBeginCheck is the entry
 * point. Inside the position box and the time window it starts the CharacterShow coroutine once.
 * Inside the box but outside the window it calls CharacterHide, which resets AI, ragdolls and
 * spawn poses. Showed stops a second show from starting, and EventBegined decides whether greeting
 * texts are captured or restored. EnemyChangeAttackMode then sets the active enemies, the rangers
 * and the player as one another's attackers.
 */
using Opsive.ThirdPersonController;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public partial class SentaiManager : MonoBehaviour
{
    [SerializeField]
    Transform RangerWhiteTrm;
    [SerializeField]
    Transform RangerYellowTrm;
    [SerializeField]
    Transform[] EnemyTrms;

    public static SentaiManager Instance;
    /// <summary>
    /// Set at the first step of CharacterShow and cleared at the end of CharacterHide, so repeated
    /// checks neither restart the show nor hide twice.
    /// </summary>
    bool Showed = false;
    /// <summary>
    /// Becomes true only after a show has fully finished its staggered activation.
    /// </summary>
    bool EventBegined = false;
    string ResetStrWhite = string.Empty;
    string ResetStrYellow = string.Empty;

    void Awake()
    {
        Instance = this;
    }

    public void CharacterBeginCheck()
    {
        // My has only a lower bound. Outside this box nothing happens, so characters already shown
        // stay shown even after the time window ends.
        if (SystemManager.Instance.Mx > -50.0f && SystemManager.Instance.My > -0.1f && SystemManager.Instance.Mz > -171.0f && SystemManager.Instance.Mx < 19.0f && SystemManager.Instance.Mz < 93.0f)
        {
            if (SystemManager.Instance.GameTime > 63000.0f && SystemManager.Instance.GameTime < 75600.0f)
            {
                // StartCoroutine runs the coroutine up to its first yield at once, so Showed is
                // already true when this check returns.
                if (!Showed)
                {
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
    }

    public IEnumerator CharacterShow()
    {
        // The first show records each ranger's str_Aisatu. Later shows write the recorded text
        // back, undoing any change made to it during an earlier event.
        if (!EventBegined)
        {
            ResetStrWhite = RangerWhite.GetComponent<ChatEvent>().str_Aisatu;
            ResetStrYellow = RangerYellow.GetComponent<ChatEvent>().str_Aisatu;
        }
        else
        {
            RangerWhite.GetComponent<ChatEvent>().str_Aisatu = ResetStrWhite;
            RangerYellow.GetComponent<ChatEvent>().str_Aisatu = ResetStrYellow;
        }

        Showed = true;
        RangerWhite.SetActive(true);
        // Each activation is followed by a 0.1 s wait: with 3 enemies the group appears over 0.1 +
        // 0.1 + 3 × 0.1 = 0.5 s.
        yield return new WaitForSeconds(0.1f);
        RangerYellow.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < Enemy.GetLength(0); i++)
        {
            Enemy[i].SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }
        EventBegined = true;
    }

    public void CharacterHide()
    {
        // A ranger is deactivated only while not rendered; a visible ranger stays active but still
        // has its AI reset and is respawned below.
        if (!RangerWhite.GetComponent<CharacterStatus>().m_IsRendered._isRendered) RangerWhite.SetActive(false);
        if (!RangerYellow.GetComponent<CharacterStatus>().m_IsRendered._isRendered) RangerYellow.SetActive(false);
        CharacterAI ai = RangerWhite.GetComponent<CharacterAI>();
        ai.Reset();
        ai.NavMeshOFF();
        ai.isActionMode = CharacterAI.ActionMode.None;
        ai.ChangeMoveMode(CharacterAI.MoveMode.Idle);
        ai = RangerYellow.GetComponent<CharacterAI>();
        ai.Reset();
        ai.NavMeshOFF();
        ai.isActionMode = CharacterAI.ActionMode.None;
        ai.ChangeMoveMode(CharacterAI.MoveMode.Idle);
        SystemManager.Instance.BattleCntAdd(RangerWhite, false);
        SystemManager.Instance.BattleCntAdd(RangerYellow, false);

        for (int i = 0; i < Enemy.GetLength(0); i++)
        {
            // The ragdoll is reset before SpawnLocal moves the enemy back to its pose. Unlike the
            // rangers, enemies are deactivated whether or not they are rendered.
            Enemy[i].GetComponent<RagdollGenerater>().ResetRootPosition();
            Enemy[i].GetComponent<RagdollGenerater>().ResetTransform();
            Enemy[i].GetComponent<RagdollGenerater>().ZeroHipTransform();
            Enemy[i].GetComponent<CharacterRespawner>().SpawnLocal(EnemyTrms[i].position, EnemyTrms[i].rotation);
            Enemy[i].SetActive(false);
            SystemManager.Instance.BattleCntAdd(Enemy[i], false);
            ai = Enemy[i].GetComponent<CharacterAI>();
            ai.Reset();
            ai.NavMeshOFF();
            ai.isActionMode = CharacterAI.ActionMode.None;
            ai.ChangeMoveMode(CharacterAI.MoveMode.Idle);
        }
        RangerWhite.GetComponent<CharacterRespawner>().SpawnLocal(RangerWhiteTrm.position, RangerWhiteTrm.rotation);
        RangerYellow.GetComponent<CharacterRespawner>().SpawnLocal(RangerYellowTrm.position, RangerYellowTrm.rotation);
        // Clearing Showed lets the next in-window check start the show again.
        Showed = false;
    }

    public void EnemyChangeAttackMode()
    {
        CharacterAI whiteAI = RangerWhite.GetComponent<CharacterAI>();
        // Only active enemies are wired up. Each one gets both rangers and the player as
        // attackers, and each ranger gets that enemy. The rangers switch to Attack even when no
        // enemy is active.
        for (int i = 0; i < Enemy.GetLength(0); i++)
        {
            if (Enemy[i].activeSelf)
            {
                CharacterAI ai = Enemy[i].GetComponent<CharacterAI>();
                ai.ChangeMoveMode(CharacterAI.MoveMode.Attack);
                ai.AttackerAdd(RangerYellow);
                ai.AttackerAdd(RangerWhite);
                ai.AttackerAdd(SystemManager.Instance.m_Character);
                whiteAI.AttackerAdd(Enemy[i]);
                RangerYellow.GetComponent<CharacterAI>().AttackerAdd(Enemy[i]);
            }
        }
        RangerYellow.GetComponent<CharacterAI>().ChangeMoveMode(CharacterAI.MoveMode.Attack);
        whiteAI.ChangeMoveMode(CharacterAI.MoveMode.Attack);
    }
}
