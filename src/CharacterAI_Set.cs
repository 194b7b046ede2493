/*
 * Builds one NPC's flat list of NextMove entries from an inspector-edited array of schedule
 * entries, each with a skip flag and optional begin and end time overrides. GetNextMove first
 * counts the moves across the entries, then copies each move into a new array and applies its
 * entry's skip flag and time overrides. For objects whose name contains "Sensei", moves titled
 * with "Begin_Teach" that point at Kyodan transforms are redirected to classroom-specific points
 * from AI_MovePointManager.Instance through KyodanReplace. The classroom is taken from the
 * previous move or from the previous schedule's name. The Get*Time methods read an entry's
 * override times by index.
 */
using UnityEngine;
using Sirenix.OdinInspector;


/// <summary>
/// Only one of these components may sit on a GameObject; GetNextMove walks AItime in index order,
/// and an entry whose AItime is null ends the walk, so entries after it are ignored.
/// </summary>
[DisallowMultipleComponent]
public class CharacterAI_Set : MonoBehaviour
{
    // AI進行チェック用予定表
    [System.Serializable]
    public class CharacterAI_TimeExt
    {

        /// <summary> このイベントをスキップするか判定 </summary>
        public bool Skip;

        /// <summary> bagin時間加算分 </summary>
        public CharacterAI_Time.Times BeginTimeE;

        /// <summary> End時間加算分 </summary>
        public CharacterAI_Time.Times EndTimeE;

        /// <summary> 個別の予定表 </summary>
        public CharacterAI_Time AItime;
    }
    /// <summary>
    /// Free text shown in a multi-line inspector box; this class reads neither it nor title.
    /// </summary>
    [Multiline]
    public string Setumei;
    public string title;
    /// <summary> AI進行スピードを変更可能なくるくるEvent情報をまとめる </summary>
    [ListDrawerSettings(ShowIndexLabels = true, ShowItemCount = true)]
    public CharacterAI_TimeExt[] AItime;

    //=========================================================
    // NPC個別でカスタマイズしたい時に予定表全体の情報を個別の予定表に反映専用Method
    //=========================================================
    public CharacterAI_Time.NextMove[] GetNextMove()
    {
        // cnt totals GetNextMoveCnt over every entry up to the first null schedule, and the copy
        // loop below stops at the same entry, so both loops cover the same schedules.
        int cnt = 0;
        int max;
        for (max = 0; max < AItime.GetLength(0); max++)
        {
            if (AItime[max].AItime == null)
            {
                break;
            }
            cnt = cnt + AItime[max].AItime.GetNextMoveCnt();
        }

        bool isSensei = false;
        // The substring check is case-sensitive, and only objects that match it get the classroom
        // adjustment below.
        if (this.name.IndexOf("Sensei") >= 0)
        {
            isSensei = true;
        }
        // Declared outside both loops, so a classroom found for one Begin_Teach move stays in
        // effect for later ones unless a new match overwrites it; 0 means none found and leaves
        // the Kyodan points as authored.
        int classRoom = 0; //ClassRoom Numbercheck

        CharacterAI_Time.NextMove[] nextMoves;
        nextMoves = new CharacterAI_Time.NextMove[cnt];

        int moveIndex = 0;
        for (int j = 0; j < AItime.GetLength(0); j++)
        {
            if (AItime[j].AItime == null)
            {
                break;
            }
            CharacterAI_Time.NextMove[] work;
            work = AItime[j].AItime.GetNextMove();
            for (int i = 0; i < (work.GetLength(0)); i++)
            {
                // An entry-level Skip marks every move of that schedule as skipped; the flag is
                // set on the schedule's item before it is copied.
                if (AItime[j].Skip)
                {
                    work[i].Skip = true;
                }

                // Each result slot is a new NextMove filled by DeepCopy from the schedule's item,
                // and the later edits are made on this copy.
                nextMoves[moveIndex] = new CharacterAI_Time.NextMove();
                nextMoves[moveIndex].DeepCopy(work[i]);

                // The overrides apply only when the entry's begin and end differ; leaving both
                // equal keeps the times each move already carries.
                if (AItime[j].BeginTimeE != AItime[j].EndTimeE)
                {
                    nextMoves[moveIndex].BeginTimes = AItime[j].BeginTimeE;
                    nextMoves[moveIndex].EndTimes = AItime[j].EndTimeE;
                }
                // 教壇に移動系の時にClassRoom確認して教壇の場所再調整
                if (isSensei)
                {
                    // Only moves whose title contains Begin_Teach are retargeted; the checks below
                    // record which of the start point, agent target, next target and patrol points
                    // name a Kyodan transform, so that only those fields are replaced.
                    if (nextMoves[moveIndex].title.IndexOf("Begin_Teach") >= 0)
                    {
                        bool isKyodan = false;
                        bool kyodanAgent_Target = false; //access to KyodanC  use agent
                        bool kyodanNextTarget = false;
                        bool kyodanPatrolPoint = false;
                        bool kyodanStartPoint = false;
                        if ((nextMoves[moveIndex].StartPoint) != null && nextMoves[moveIndex].StartPoint.name.IndexOf("Kyodan") >= 0)
                        {
                            {
                                isKyodan = true;
                                kyodanStartPoint = true;
                            }
                        }
                        if ((nextMoves[moveIndex].Agent_Target) != null && nextMoves[moveIndex].Agent_Target.name.IndexOf("Kyodan") >= 0)
                        {
                            {
                                isKyodan = true;
                                kyodanAgent_Target = true;
                            }
                        }
                        if ((nextMoves[moveIndex].nextTarget) != null && nextMoves[moveIndex].nextTarget.name.IndexOf("Kyodan") >= 0)
                        {
                            {
                                isKyodan = true;
                                kyodanNextTarget = true;
                            }
                        }
                        // The first patrol point containing Kyodan is enough to set the flag; the
                        // replacement loop further down rewrites every such point.
                        if (nextMoves[moveIndex].PatrolPoint != null && nextMoves[moveIndex].PatrolPoint.GetLength(0) > 0)
                        {
                            for (int z = 0; z < nextMoves[moveIndex].PatrolPoint.GetLength(0); z++)
                            {
                                if (nextMoves[moveIndex].PatrolPoint[z].name.IndexOf("Kyodan") >= 0)
                                {
                                    isKyodan = true;
                                    kyodanPatrolPoint = true;
                                    break;
                                }
                            }
                        }

                        // Diagnostic only: it logs when the previous move has a null or empty
                        // patrol list, the case where the classroom cannot come from its patrol
                        // points.
                        if (moveIndex - 1 >= 0 && nextMoves[moveIndex - 1].PatrolPoint == null)
                        {
                            Debug.Log(nextMoves[moveIndex].title + " nextMoves[cnt - 1]" + nextMoves[moveIndex - 1].title + " PatrolPoint NULL");
                        }
                        else if (moveIndex - 1 >= 0 && nextMoves[moveIndex - 1].PatrolPoint.GetLength(0) <= 0)
                        {
                            Debug.Log(nextMoves[moveIndex].title + " nextMoves[cnt - 1]" + nextMoves[moveIndex - 1].title + " PatrolPoint NULL");
                        }
                        if (isKyodan)
                        {
                            // Check Current Position
                            if (moveIndex - 1 >= 0 && nextMoves[moveIndex - 1].PatrolPoint != null && nextMoves[moveIndex - 1].PatrolPoint.GetLength(0) > 1)
                            {
                                // If this name matches none of the six patterns, the schedule-name
                                // fallback below is not tried, and classRoom keeps its earlier
                                // value.
                                if (nextMoves[moveIndex - 1].PatrolPoint[1].name.IndexOf("1_1") > 0)
                                {
                                    classRoom = 11;
                                }
                                else if (nextMoves[moveIndex - 1].PatrolPoint[1].name.IndexOf("1_2") > 0)
                                {
                                    classRoom = 12;
                                }
                                else if (nextMoves[moveIndex - 1].PatrolPoint[1].name.IndexOf("2_1") > 0)
                                {
                                    classRoom = 21;
                                }
                                else if (nextMoves[moveIndex - 1].PatrolPoint[1].name.IndexOf("2_2") > 0)
                                {
                                    classRoom = 22;
                                }
                                else if (nextMoves[moveIndex - 1].PatrolPoint[1].name.IndexOf("3_1") > 0)
                                {
                                    classRoom = 31;
                                }
                                else if (nextMoves[moveIndex - 1].PatrolPoint[1].name.IndexOf("3_2") > 0)
                                {
                                    classRoom = 32;
                                }
                            }
                            else if (j - 1 >= 0 && AItime[j - 1].AItime.name.IndexOf("1_1") > 0)
                            {
                                classRoom = 11;
                            }
                            else if (j - 1 >= 0 && AItime[j - 1].AItime.name.IndexOf("1_2") > 0)
                            {
                                classRoom = 12;
                            }
                            else if (j - 1 >= 0 && AItime[j - 1].AItime.name.IndexOf("2_1") > 0)
                            {
                                classRoom = 21;
                            }
                            else if (j - 1 >= 0 && AItime[j - 1].AItime.name.IndexOf("2_2") > 0)
                            {
                                classRoom = 22;
                            }
                            else if (j - 1 >= 0 && AItime[j - 1].AItime.name.IndexOf("3_1") > 0)
                            {
                                classRoom = 31;
                            }
                            else if (j - 1 >= 0 && AItime[j - 1].AItime.name.IndexOf("3_2") > 0)
                            {
                                classRoom = 32;
                            }

                            // In this log, "i" carries the entry index j and "z" carries the move
                            // index i.
                            Debug.Log("Kyodan_ " + nextMoves[moveIndex].title + " ClassRoomCheck " + (moveIndex - 1 >= 0 ? nextMoves[moveIndex - 1].title : "") + "  i=" + j + " z=" + i + " classroom=" + classRoom);

                            // Each field flagged above is swapped for its classroom counterpart,
                            // and only the patrol points whose names contain Kyodan are replaced.
                            if (classRoom != 0)
                            {
                                if (kyodanStartPoint)
                                {
                                    nextMoves[moveIndex].StartPoint = KyodanReplace(nextMoves[moveIndex].StartPoint, classRoom);
                                }
                                if (kyodanAgent_Target)
                                {
                                    nextMoves[moveIndex].Agent_Target = KyodanReplace(nextMoves[moveIndex].Agent_Target, classRoom);
                                }
                                if (kyodanNextTarget)
                                {
                                    nextMoves[moveIndex].nextTarget = KyodanReplace(nextMoves[moveIndex].nextTarget, classRoom);
                                }
                                if (kyodanPatrolPoint)
                                {
                                    for (int z = 0; z < nextMoves[moveIndex].PatrolPoint.GetLength(0); z++)
                                    {
                                        if (nextMoves[moveIndex].PatrolPoint[z].name.IndexOf("Kyodan") >= 0)
                                        {
                                            nextMoves[moveIndex].PatrolPoint[z] = KyodanReplace(nextMoves[moveIndex].PatrolPoint[z], classRoom);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }

                moveIndex++;
            }
        }
        return nextMoves;

    }

    /// <summary>
    /// Maps a Kyodan transform to the matching classroom point: the name selects the C, L, R or
    /// Rotate table, the tens digit of classRoom selects the element (1 to 3) and the ones digit
    /// selects trm (1 or 2). For example, a name containing "KyodanL" with classRoom 31 returns
    /// KyodanPosL[3].trm[1]. The checks run in this order, and the first name and code pair that
    /// matches wins.
    /// </summary>
    private Transform KyodanReplace(Transform trm, int classRoom)
    {
        Debug.Log("KyodanReplace() trm=" + trm.name + " num=" + classRoom);
        // KyodanC
        if (trm.name.IndexOf("KyodanC") >= 0)
        {
            if (classRoom == 11)
            {
                return AI_MovePointManager.Instance.KyodanPosC[1].trm[1];
            }
            if (classRoom == 12)
            {
                return AI_MovePointManager.Instance.KyodanPosC[1].trm[2];
            }
            if (classRoom == 21)
            {
                return AI_MovePointManager.Instance.KyodanPosC[2].trm[1];
            }
            if (classRoom == 22)
            {
                return AI_MovePointManager.Instance.KyodanPosC[2].trm[2];
            }
            if (classRoom == 31)
            {
                return AI_MovePointManager.Instance.KyodanPosC[3].trm[1];
            }
            if (classRoom == 32)
            {
                return AI_MovePointManager.Instance.KyodanPosC[3].trm[2];
            }
        }
        // KyodanL
        if (trm.name.IndexOf("KyodanL") >= 0)
        {
            if (classRoom == 11)
            {
                return AI_MovePointManager.Instance.KyodanPosL[1].trm[1];
            }
            if (classRoom == 12)
            {
                return AI_MovePointManager.Instance.KyodanPosL[1].trm[2];
            }
            if (classRoom == 21)
            {
                return AI_MovePointManager.Instance.KyodanPosL[2].trm[1];
            }
            if (classRoom == 22)
            {
                return AI_MovePointManager.Instance.KyodanPosL[2].trm[2];
            }
            if (classRoom == 31)
            {
                return AI_MovePointManager.Instance.KyodanPosL[3].trm[1];
            }
            if (classRoom == 32)
            {
                return AI_MovePointManager.Instance.KyodanPosL[3].trm[2];
            }
        }
        // KyodanR
        if (trm.name.IndexOf("KyodanR") >= 0)
        {
            if (classRoom == 11)
            {
                return AI_MovePointManager.Instance.KyodanPosR[1].trm[1];
            }
            if (classRoom == 12)
            {
                return AI_MovePointManager.Instance.KyodanPosR[1].trm[2];
            }
            if (classRoom == 21)
            {
                return AI_MovePointManager.Instance.KyodanPosR[2].trm[1];
            }
            if (classRoom == 22)
            {
                return AI_MovePointManager.Instance.KyodanPosR[2].trm[2];
            }
            if (classRoom == 31)
            {
                return AI_MovePointManager.Instance.KyodanPosR[3].trm[1];
            }
            if (classRoom == 32)
            {
                return AI_MovePointManager.Instance.KyodanPosR[3].trm[2];
            }
        }
        // KyodanRotate
        if (trm.name.IndexOf("Rotate") >= 0 && trm.name.IndexOf("Kyodan") >= 0)
        {
            if (classRoom == 11)
            {
                return AI_MovePointManager.Instance.KyodanPosRotate[1].trm[1];
            }
            if (classRoom == 12)
            {
                return AI_MovePointManager.Instance.KyodanPosRotate[1].trm[2];
            }
            if (classRoom == 21)
            {
                return AI_MovePointManager.Instance.KyodanPosRotate[2].trm[1];
            }
            if (classRoom == 22)
            {
                return AI_MovePointManager.Instance.KyodanPosRotate[2].trm[2];
            }
            if (classRoom == 31)
            {
                return AI_MovePointManager.Instance.KyodanPosRotate[3].trm[1];
            }
            if (classRoom == 32)
            {
                return AI_MovePointManager.Instance.KyodanPosRotate[3].trm[2];
            }
        }
        // An unknown name or classroom code is logged, and the input transform is returned so the
        // move keeps its original point.
        Debug.Log("KyodanReplaced NotMatch trm=" + trm.name + " num=" + classRoom);
        return trm;
    }

    // AIの開始時間  State(0,1,2)の前予定時間取得
    public CharacterAI_Time.Times GetBeginTime(int State)
    {
        // State is used directly as an index into AItime, so it must lie within the array;
        // GetEndTime works the same way.
        return AItime[State].BeginTimeE;
    }
    // AIの終了時間  State(0,1,2)の前予定時間取得（完全な終了なのかを指定するのを忘れないうこと）
    public CharacterAI_Time.Times GetEndTime(int State)
    {
        return AItime[State].EndTimeE;
    }



    /// <summary>
    /// AIの開始時間  State(0,1,2)の前Mae時間取得  こちらが使われていることが多数ある。
    /// </summary>
    /// <param name="State">What number event? </param>
    /// <returns></returns>
    public CharacterAI_Time.Times GetBeginTimeM(int State)
    {
        // Returns the override begin time one second earlier and borrows a minute when the seconds
        // are zero: 5:30 gives 5:29, and 5:00 gives 4:59.
        CharacterAI_Time.Times time = AItime[State].BeginTimeE;
        if (time.Second > 0)
        {
            time.Second--;
        }
        else
        {
            time.Minute--;
            time.Second = 59;
        }
        return time;
    }
}
