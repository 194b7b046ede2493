/*
 * Moves a lightweight proxy along the patrol route of MobObj's CharacterAI and hands control back
 * to MobObj when the proxy is rendered. PositionUpdate advances the proxy by the time since its
 * previous call, steps through PatrolPoint in Loop mode, and mirrors the AI's modes into public
 * fields for the inspector. When any camera sees the proxy, OnBecameVisible places and activates
 * MobObj at the proxy's position, replays the saved action mode, and deactivates the proxy itself.
 */
using UnityEngine;

public partial class IsRenderedDummy : MonoBehaviour
{
	public bool _isRendered;
	[SerializeField] CharacterAI m_CharacterAI;
	CharacterAI_Time m_AI_time;
	CharacterAI_Set m_AI_set;
	Opsive.ThirdPersonController.Health m_Health;
    float LastTime = 0.0f;  //最後に移動した時刻を記録
    float ElapsedTime = 0f; //Update呼び出し間隔
    [SerializeField] int isPatroled = 0;
    public bool PatrolEnd = false;
    public CharacterAI.MoveMode isMoveMode;
    public CharacterAI.ActionMode isActionMode;
    public CharacterAI.ActionMode isActionModeBU = CharacterAI.ActionMode.None;
    public CharacterAI_Time.NextMove[] watch_nextMove;

    public void PositionUpdate()
    {
        // Components are fetched from MobObj only while m_CharacterAI is unset. If MobObj has no
        // CharacterAI, the call logs and returns, and the lookup is tried again on the next call.
        if (m_CharacterAI == null)
        {
            m_CharacterAI = MobObj.GetComponent<CharacterAI>();
            if (m_CharacterAI == null)
            {
                Debug.LogError("Dummy AI取得失敗" + MobObj.name);
                return;
            }
            m_AI_time = MobObj.GetComponent<CharacterAI_Time>();
            m_AI_set = MobObj.GetComponent<CharacterAI_Set>();
            m_Health = MobObj.GetComponent<Opsive.ThirdPersonController.Health>();

            if (m_AI_time != null) watch_nextMove = m_AI_time.GetNextMove();
        }

        // A dead character is not moved, and the timestamp is left unchanged, so the next live
        // call measures from the last live one.
        if (m_Health.CurrentHealth <= 0) return;

        // Elapsed time is measured between calls rather than per frame. Example: calls 0.5 s apart
        // with Speed 2 allow a step of 0.5 × 2 × 10 = 10 units, and MoveTowards never moves past
        // the target.
        ElapsedTime = Time.time - LastTime;    //前回の呼出からの経過時間
        LastTimeUpdate();    //呼出時刻を記録

        if (m_CharacterAI.Patrol == true && m_CharacterAI.PatrolEnd == false)
        {
            if (m_CharacterAI.Agent_Target == null) return;
            var position = Vector3.MoveTowards(
                transform.position,
                m_CharacterAI.Agent_Target.position,
                ElapsedTime * m_CharacterAI.Speed * 10.0f);
            transform.position = position;
            Debug.Log("Dummy transform.position=" + transform.position + m_CharacterAI.name + " ElapsedTime" + ElapsedTime);

            // This is the squared distance, so the < 1 test means within 1 unit; only Loop mode
            // advances to the next point here.
            float distance = (transform.position - m_CharacterAI.Agent_Target.position).sqrMagnitude;
            if (m_CharacterAI.isPatrolMode == CharacterAI.PatrolMode.Loop && distance < 1f)
            {
                m_CharacterAI.isPatroled++;

                bool patrolFinished = false;
                // The route ends when the index runs past the array or reaches an empty slot, so a
                // null entry cuts the patrol short.
                if (m_CharacterAI.PatrolPoint.GetLength(0) <= m_CharacterAI.isPatroled)
                {
                    patrolFinished = true;
                }
                else if (m_CharacterAI.PatrolPoint[m_CharacterAI.isPatroled] == null)
                {
                    patrolFinished = true;
                }

                
                if (patrolFinished)
                {
                    //巡回終了
                    if (m_CharacterAI.PatrolLoop)
                    {
                        //ループさせる
                        m_CharacterAI.isPatroled = 0;
                    }
                    else
                    {
                        //終了
                        m_CharacterAI.PatrolEnd = true;
                        m_CharacterAI.MoveComplite = true;
                        m_CharacterAI.Patrol = false;
                        m_CharacterAI.isMoveMode = CharacterAI.MoveMode.None;
                    }
                }

                // Only a continuing patrol gets a new target; after a loop restart the target is
                // PatrolPoint[0].
                if (m_CharacterAI.PatrolEnd == false)
                {
                    m_CharacterAI.Agent_Target = m_CharacterAI.PatrolPoint[m_CharacterAI.isPatroled];
                }
            }
        }

        isMoveMode = m_CharacterAI.isMoveMode;
        isActionMode = m_CharacterAI.isActionMode;
        isPatroled = m_CharacterAI.isPatroled;
        // The backup holds the last mode seen here so that OnBecameVisible can replay it on the
        // real character.
        isActionModeBU = isActionMode;

        m_CharacterAI.CheckComplite();

        //watch

        if (m_AI_time != null)
        {
            m_AI_time.Next(false);
            watch_nextMove = m_AI_time.GetNextMove();
        }
    }

    public void LastTimeUpdate()
    {
        LastTime = Time.time;
    }

    private void OnEnable()
    {
        // Re-enabling resets the clock, so time spent disabled is not added to the first step.
        LastTimeUpdate();
    }

    private void OnBecameVisible()
    {
        _isRendered = true;

        MobObj.transform.position = transform.position;
        MobObj.SetActive(true);

        Debug.Log("isActionModeBU=" + isActionModeBU + " " + name);

        // The replay needs both a mode other than None and a resolved AI, so PositionUpdate must
        // have run at least once.
        if (isActionModeBU != CharacterAI.ActionMode.None && m_CharacterAI != null)
        {
            //すぐ判定
            MobObj.GetComponent<CharacterAI>().ActionCheck(isActionModeBU, false);
        }

        // The proxy disables itself once the real character has taken its place.
        gameObject.SetActive(false);
    }

    private void OnBecameInvisible()
    {
        _isRendered = false;
    }
}
