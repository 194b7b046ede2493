/*
 * Tracks the trophys array, clears entries by ID, grants rewards and saves the clear flags through
 * ES2 for each save slot. MissionClear checks every entry with a matching tID. The first time an
 * entry is cleared, it shows a localized message, plays a sound, applies TrophyReward, saves the
 * trophies and saves the character status. SitAreaCheckAll tests the player's position, the
 * teachers' state and the current sit object to decide which trophies to clear. Load copies saved
 * flags onto the inspector-configured array by index.
 */
using Opsive.ThirdPersonController;
using System;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// トロフィーマネージャー
/// </summary>
public class TrophyManager : MonoBehaviour
{
    /// <summary>
    /// エリアネーム
    /// </summary>
    public enum AreaName
    {
        None,
        cup,
        kanran,
        swan,
        freefall,
        jetcoaster,
        teddy,
    }
    /// <summary>
    /// Assigned in Awake, so it holds whichever TrophyManager awoke last. UFOManager calls
    /// MissionClear through it.
    /// </summary>
    public static TrophyManager Instance;
    [SerializeField]
    public Trophy[] trophys;
    private void Awake()
    {
        Instance = this;
    }
    public void MissionClear(Trophy.ID tid)
    {
        Debug.Log("trophy MissionClear " + tid);
        // The loop does not stop at the first match. Duplicate tIDs are all marked clear, and each
        // uncleared duplicate gets its own message and reward.
        for (int i = 0; i < trophys.GetLength(0); i++)
        {
            Debug.Log("trophy trophys[" + i + "].tID " + trophys[i].tID + " tid" + tid + " Clear=" + trophys[i].Clear);
            if (trophys[i].tID == tid)
            {
                // The reward is gated on this flag: an already-cleared trophy gets no message,
                // sound, reward or save.
                if (trophys[i].Clear == false)
                {
                    Debug.Log("trophys[" + i + "]" + trophys[i].tID);
                    CanvasTrophyMessageManager.Instance.Show(Localize.Instance.FindKey("Trophy ") + Localize.Instance.FindKey(trophys[i].tID.ToString()) + " ] " + Localize.Instance.FindKey("Complete!"), 3);
                    SoundManager.Instance.PlaySe("bukimiC");
                    TrophyReward(tid);
                    // Set before Save so the stored array records this trophy as cleared.
                    trophys[i].Clear = true;
                    Save();
                    SaveGameManager.Instance.SaveStatus(SystemManager.Instance.m_CharacterStatus);
                }
                trophys[i].Clear = true;
            }
        }
    }

    /// <summary>
    /// Returns the flag of the first entry with a matching tID, or false when no entry matches.
    /// </summary>
    public bool MissionCheck(Trophy.ID tid)
    {
        for (int i = 0; i < trophys.GetLength(0); i++)
        {
            if (trophys[i].tID == tid)
            {
                return trophys[i].Clear;
            }
        }
        return false;
    }
    /// <summary>
    /// Each listed ID grants a fixed amount. The four Jugyou IDs add 1 intelligence each. Event_Ga
    /// adds 2000 money and Event_LostPerson adds 3000. Event_Yakuza and Event_Zou add 3 arm
    /// strength, and Event_Gaikotu adds 2. Any other ID grants nothing.
    /// </summary>
    public void TrophyReward(Trophy.ID tID)
    {
        //jugyou
        if (tID == Trophy.ID.Jugyou_Eigo)
        {
            SystemManager.Instance.m_CharacterStatus.AddIntelligence(1, true);
        }
        if (tID == Trophy.ID.Jugyou_Kokugo)
        {
            SystemManager.Instance.m_CharacterStatus.AddIntelligence(1, true);
        }
        if (tID == Trophy.ID.Jugyou_PC)
        {
            SystemManager.Instance.m_CharacterStatus.AddIntelligence(1, true);
        }
        if (tID == Trophy.ID.Jugyou_Kateika_Ankou)
        {
            SystemManager.Instance.m_CharacterStatus.AddIntelligence(1, true);
        }
        //Event
        if (tID == Trophy.ID.Event_Ga)
        {
            SystemManager.Instance.MoneyAddPay(2000, true);
        }
        if (tID == Trophy.ID.Event_LostPerson)
        {
            SystemManager.Instance.MoneyAddPay(3000, true);
        }
        if (tID == Trophy.ID.Event_Yakuza)
        {
            SystemManager.Instance.m_CharacterStatus.AddArmStrength(3, true);
        }
        if (tID == Trophy.ID.Event_Gaikotu)
        {
            SystemManager.Instance.m_CharacterStatus.AddArmStrength(2, true);
        }
        if (tID == Trophy.ID.Event_Zou)
        {
            SystemManager.Instance.m_CharacterStatus.AddArmStrength(3, true);
        }
    }
    /// <summary>
    /// Every test below runs independently, so one call can clear several trophies. Repeated calls
    /// are harmless because MissionClear rewards each trophy only once.
    /// </summary>
    public void SitAreaCheckAll(SitObject obj = null)
    {
        //先生
        if (SystemManager.Instance.m_CharaPlace == SystemManager.PlaceID.SchoolIn)
        {
            Debug.Log("TrophyCheck : 先生見えてる? "+StudentManager.Instance.Teacher_Kateika.GetComponent<CharacterStatus>().m_IsRendered._isRendered+ "AIのタイトルがTeach? "+StudentManager.Instance.Teacher_Kateika.GetComponent<CharacterAI>().AItitle);
            var p = StudentManager.Instance.Teacher_Kokugo.transform.position;
            // Passes when the teacher's y is within 2 of SystemManager.My, the teacher is
            // rendered, and the teacher's AI title contains "Teach". For example, y 5.0 against My
            // 3.5 differs by 1.5 and passes.
            if (Mathf.Abs(p.y - SystemManager.Instance.My) < 2f
                    && StudentManager.Instance.Teacher_Kokugo.GetComponent<CharacterStatus>().m_IsRendered._isRendered
                    && StudentManager.Instance.Teacher_Kokugo.GetComponent<CharacterAI>().AItitle.IndexOf("Teach")>= 0 )
            {
                MissionClear(Trophy.ID.Jugyou_Kokugo);
            }
        }
        if (SystemManager.Instance.m_CharaPlace == SystemManager.PlaceID.SchoolIn)
        {
            var p = StudentManager.Instance.Teacher_Eigo.transform.position;
            if (Mathf.Abs(p.y - SystemManager.Instance.My) < 2f
                    && StudentManager.Instance.Teacher_Eigo.GetComponent<CharacterStatus>().m_IsRendered._isRendered
                    && StudentManager.Instance.Teacher_Eigo.GetComponent<CharacterAI>().AItitle.IndexOf("Teach") >= 0)
            {
                MissionClear(Trophy.ID.Jugyou_Eigo);
            }
        }
        // Requires the player inside the box x 19.6 to 35.23, y 4 to 7.174, z 88 to 97.73, with
        // the teacher's AI title containing "Teach".
        if (SystemManager.Instance.m_CharaPlace == SystemManager.PlaceID.SchoolIn &&
                SystemManager.Instance.Mx>19.6f && SystemManager.Instance.My > 4.00f
                && SystemManager.Instance.Mz > 88f
                && SystemManager.Instance.Mx < 35.23f && SystemManager.Instance.My < 7.174f
                && SystemManager.Instance.Mz < 97.73
                && StudentManager.Instance.Teacher_Kateika.GetComponent<CharacterAI>().AItitle.IndexOf("Teach") >= 0
            )
        {
            // Within that box, the teacher must either be rendered, or be within 40 by
            // GetDistancePlayer with a y between 3 and 6.
            if (StudentManager.Instance.Teacher_Kateika.GetComponent<CharacterStatus>().m_IsRendered._isRendered ||
            (SystemManager.Instance.GetDistancePlayer(StudentManager.Instance.Teacher_Kateika.transform.position) <= 40f
            && StudentManager.Instance.Teacher_Kateika.transform.position.y>3f
            && StudentManager.Instance.Teacher_Kateika.transform.position.y < 6f
                ))
            {
                MissionClear(Trophy.ID.Jugyou_Kateika_Ankou);
            }
        }
        //enban
        if (SystemManager.Instance.Mx > -120f && SystemManager.Instance.Mz > -161f && SystemManager.Instance.Mx < -102f && SystemManager.Instance.Mz < -145f)
        {
            // These area checks use only Mx and Mz, ignoring height. For example, Mx -110 and Mz
            // -150 lie inside this box (x -120 to -102, z -161 to -145).
            MissionClear(Trophy.ID.Yuenchi_CoffeeCup);

        }


        if (SystemManager.Instance.Mx > -148f && SystemManager.Instance.Mz > -152f && SystemManager.Instance.Mx < -137f && SystemManager.Instance.Mz < -85f)
        {
            MissionClear(Trophy.ID.Yuenchi_Kanransya);

        }


        if (SystemManager.Instance.Mx > -227f && SystemManager.Instance.Mz > -141f && SystemManager.Instance.Mx < -179f && SystemManager.Instance.Mz < -85f)
        {
            MissionClear(Trophy.ID.Yuenchi_SwanBoat);

        }


        // Bounds are strict, so a point exactly on an edge, such as Mx -108, is outside the box.
        if (SystemManager.Instance.Mx > -240f && SystemManager.Instance.Mz > -191f && SystemManager.Instance.Mx < -108f && SystemManager.Instance.Mz < -179f)
        {
            MissionClear(Trophy.ID.Yuenchi_FreeFall);

        }


        // Clears this trophy whenever the player's current sit object name contains "coaster",
        // whatever obj was passed.
        if (SystemManager.Instance.m_Character.GetComponent<Opsive.ThirdPersonController.Abilities.Sit>().m_SitObject != null && SystemManager.Instance.m_Character.GetComponent<Opsive.ThirdPersonController.Abilities.Sit>().m_SitObject.name.IndexOf("coaster") >= 0)
        {

            MissionClear(Trophy.ID.Yuenchi_JetCoaster);

        }


        if (SystemManager.Instance.Mx > -120f && SystemManager.Instance.Mz > -88f && SystemManager.Instance.Mx < -87f && SystemManager.Instance.Mz < -46f)
        {
            MissionClear(Trophy.ID.Yuenchi_Teddy);
        }


        // These four trophies depend only on the exact name of the passed SitObject, not on
        // position.
        if (obj != null)
        {
            if (obj.name == "GoumonDenkiIsu")
            {
                MissionClear(Trophy.ID.GoumonDenkiIsu);

            }
            if (obj.name == "GoumonHarituke")
            {
                MissionClear(Trophy.ID.GoumonHarituke);

            }
            if (obj.name == "GoumonKousoku")
            {
                MissionClear(Trophy.ID.GoumonKousoku);

            }
            if (obj.name == "GoumonSankakuMokuba")
            {
                MissionClear(Trophy.ID.GoumonSankakuMokuba);

            }
        }

    }
    #region セーブロード
    /// <summary>
    /// The key combines "trophys" with the slot string, so each save slot is stored separately.
    /// </summary>
    public void Save()
    {
        ES2.Save(trophys, "trophys" + SaveGameManager.Instance.SlotStr());
    }

    /// <summary>
    /// When the key is missing, the current flags are kept. When a saved array is found, it is
    /// merged by index through ClearCopy.
    /// </summary>
    public void Load()
    {
        string path = "trophys" + SaveGameManager.Instance.SlotStr();

        Trophy[] trp = null;
        if (ES2.Exists(path))
            trp = ES2.LoadArray<Trophy>(path);

        if (trp != null)
        {
            ClearCopy(trp);
        }

        //　車の最高速度のトロフィー解除の確認
        if (MissionCheck(Trophy.ID.Car230kmh))
        {
            // Only ever sets the flag to true. An uncleared Car230kmh leaves the SystemManager
            // flag as it was.
            SystemManager.Instance.TrophyCar230Clear = true;
        }
    }
    /// <summary>
    /// クリアデータだけコピー
    /// </summary>
    /// <param name="trp"></param>
    public void ClearCopy(Trophy[] trp)
    {
        // Copies only Clear, by position, and keeps the inspector's tID. For example, 5 saved
        // entries against 7 configured ones update entries 0 to 4 and leave 5 and 6 untouched.
        // Extra saved entries are ignored.
        for (int i = 0; i < trophys.GetLength(0); i++)
        {
            if (i >= trp.GetLength(0))
                break;
            trophys[i].Clear = trp[i].Clear;

        }
    }
    #endregion
}
