/*
 * Manages the Ankou event: a set of Ankou objects whose starting parent, local position and
 * rigidbody are cached, so they can be put back in place, revived, hidden, and checked for the
 * clear condition. Awake sizes the cache arrays and Start fills them by index, so every method
 * here depends on both having run and on Ankous keeping the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Objectives;

public partial class KateikaManager : MonoBehaviour
{
    public static KateikaManager Instance;

    public enum EventName
    {
        Ankou,
        Fugu
    }

    Transform[] AnkouParent;
    Rigidbody[] AnkouRB;
    private List<Health> EnemyHealth = new List<Health>();

    bool AnkouInstantDeath = false;
    int clearMax = 0;

    void Awake()
    {
        Instance = this;
        AnkouPos = new Vector3[Ankous.GetLength(0)];
        AnkouParent = new Transform[Ankous.GetLength(0)];
        AnkouRB = new Rigidbody[Ankous.GetLength(0)];
    }


    void Start()
    {
        for (int i = 0; i < Ankous.GetLength(0); i++)
        {
            EnemyHealth.Add(Ankous[i].GetComponent<Health>());
            AnkouPos[i] = Ankous[i].transform.localPosition;
            AnkouParent[i] = Ankous[i].transform.parent;
            AnkouRB[i] = Ankous[i].GetComponent<Rigidbody>();
        }
        
    }

    /// <summary>
    /// 調理場に戻す
    /// </summary>
    public void AnkouLifeReset()
    {
        AnkouCookSet();
        // This is cleared after AnkouCookSet, whose instant deaths set it, so that later kills
        // count again.
        AnkouInstantDeath = false;
        for (int i = 0; i < Ankous.GetLength(0); i++)
        {
            EnemyHealth[i].SetCurrentHealth(EnemyHealth[i].MaxHealth);
            Ankous[i].GetComponent<AnkouAI>().ResetDeath();
        }
    }

    /// <summary>
    /// 調理場にセットアニメーション
    /// </summary>
    public void AnkouCookSet()
    {
        for (int i = 0; i < Ankous.GetLength(0); i++)
        {
            // The first Ankou whose AnkouAI has not started ends the whole loop, so later entries
            // keep their current pose and health.
            if (Ankous[i].GetComponent<AnkouAI>().Started == false) return;
            // The flag marks these deaths as a reset rather than a kill, so CheckClear ignores
            // them until AnkouLifeReset clears the flag.
            AnkouInstantDeath = true;
            EnemyHealth[i].InstantDeath();
            // The rigidbody is kinematic while the object is reparented and repositioned, then
            // physics is turned back on.
            AnkouRB[i].isKinematic = true;
            Ankous[i].transform.SetParent(AnkouParent[i]);
            Ankous[i].transform.localPosition = AnkouPos[i];
            Ankous[i].transform.localRotation = Quaternion.Euler(0f,0f,0f);
            AnkouRB[i].isKinematic = false;
        }
    }

    public void AnkouDelete()
    {
        for (int i = 0; i < Ankous.GetLength(0); i++)
        {
            if (Ankous[i].activeSelf == true)
            {
                Ankous[i].SetActive(false);
            }
        }
    }

    public bool CheckClear(EventName ename)
    {
        // Clear means every Ankou has health at or below zero. The loop stops at the first live
        // one, and only reaching the last index awards the trophy and returns true. With no Ankous
        // it returns false.
        if (ename == EventName.Ankou && AnkouInstantDeath == false)
        {
            for (int i = 0; i < Ankous.GetLength(0); i++)
            {
                if (EnemyHealth[i].CurrentHealth <= 0)
                {
                    //クリア
                    if (i == Ankous.GetLength(0) - 1)
                    {
                        TrophyManager.Instance.MissionClear(Trophy.ID.Event_Ankou);
                        return true;
                    }
                }
                else
                {
                    break;
                }
            }
        }
        return false;
    }
}
