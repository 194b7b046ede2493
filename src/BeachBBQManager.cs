/*
 * Restores and shows the ParasolSet, KusiSet and Human objects when the player is inside a region
 * during a game-time window, and hides the Human objects again outside that window. Awake
 * snapshots each object's starting pose, and the public CharacterBeginCheck decides whether to
 * show or hide. CharacterShow restores the snapshots in a staggered coroutine, and CharacterHide
 * deactivates the people. The Showed and EventBegined flags prevent repeated showings.
 */
using System.Collections;
using UnityEngine;

public partial class BeachBBQManager : MonoBehaviour
{
    public static BeachBBQManager Instance;
    private Quaternion[] ParasolSetRotate;
    private Quaternion[] KusiSetRotate;
    private Quaternion[] HumanRotate;
    private bool Showed;
    private bool EventBegined;

    /// <summary>
    /// Snapshots world positions and rotations once, index for index with the object arrays, so
    /// each showing resets objects that moved during play.
    /// </summary>
    void Awake()
    {
        Instance = this;
        ParasolSetPos = new Vector3[ParasolSet.GetLength(0)];
        ParasolSetRotate = new Quaternion[ParasolSet.GetLength(0)];
        KusiSetPos = new Vector3[KusiSet.GetLength(0)];
        KusiSetRotate = new Quaternion[KusiSet.GetLength(0)];
        HumanPos = new Vector3[Human.GetLength(0)];
        HumanRotate = new Quaternion[Human.GetLength(0)];

        for (int i = 0; i < ParasolSet.GetLength(0); i++)
        {
            ParasolSetPos[i] = ParasolSet[i].transform.position;
            ParasolSetRotate[i] = ParasolSet[i].transform.rotation;
        }
        for (int i = 0; i < KusiSet.GetLength(0); i++)
        {
            KusiSetPos[i] = KusiSet[i].transform.position;
            KusiSetRotate[i] = KusiSet[i].transform.rotation;
        }
        for (int i = 0; i < Human.GetLength(0); i++)
        {
            HumanPos[i] = Human[i].transform.position;
            HumanRotate[i] = Human[i].transform.rotation;
        }
    }

    public void CharacterBeginCheck()
    {
        // Region test on SystemManager's Mx, My and Mz: x between -290 and 177, y above -245, z
        // between -357 and -8. Outside this region nothing is shown or hidden.
        if (SystemManager.Instance.Mx > -290 && SystemManager.Instance.My > -245 && SystemManager.Instance.Mz > -357 && SystemManager.Instance.Mx < 177 && SystemManager.Instance.Mz < -8)
        {
            // Shows only while GameTime is strictly between 63000 and 72000; otherwise it hides
            // whatever was shown.
            if ((SystemManager.Instance.GameTime > 63000f && SystemManager.Instance.GameTime < 72000f))
            {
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
        // Set before the first yield so checks made during the staggered coroutine don't start a
        // second one.
        Showed = true;
        if (!EventBegined)
        {
            EventBegined = true;
            for (int i = 0; i < ParasolSet.GetLength(0); i++)
            {
                ParasolSet[i].transform.position = ParasolSetPos[i];
                ParasolSet[i].transform.rotation = ParasolSetRotate[i];
                ParasolSet[i].SetActive(true);
                // Reveals one object every 0.05 s; for example, 10 parasols take half a second.
                yield return new WaitForSeconds(0.05f);
            }
            for (int i = 0; i < KusiSet.GetLength(0); i++)
            {
                // Deactivated before being moved and then reactivated, so each one goes through a
                // fresh enable.
                KusiSet[i].SetActive(false);
                KusiSet[i].transform.position = KusiSetPos[i];
                KusiSet[i].transform.rotation = KusiSetRotate[i];
                KusiSet[i].SetActive(true);
                yield return new WaitForSeconds(0.05f);
            }
            for (int i = 0; i < Human.GetLength(0); i++)
            {
                Human[i].transform.position = HumanPos[i];
                Human[i].transform.rotation = HumanRotate[i];
                Human[i].SetActive(true);
                // People at zero health are respawned at their snapshot pose and have their AI
                // reset.
                if (Human[i].GetComponent<Opsive.ThirdPersonController.Health>().CurrentHealth <= 0)
                {
                    Human[i].GetComponent<Opsive.ThirdPersonController.CharacterRespawner>().SpawnLocal(HumanPos[i], HumanRotate[i]);//Pos fixed
                    Human[i].GetComponent<CharacterAI>().Reset();
                }
                yield return new WaitForSeconds(0.05f);
            }
        }
    }
    public void CharacterHide()
    {
        for (int i = 0; i < Human.GetLength(0); i++)
        {
            // People leave the battle count before being hidden. Parasols and KusiSet stay active,
            // and clearing EventBegined lets the next showing restore everything.
            SystemManager.Instance.BattleCntAdd(Human[i], false);
            Human[i].SetActive(false);
        }
        Showed = false;
        EventBegined = false;
    }
}
