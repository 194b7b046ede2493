/*
 * Drives a character's speech bubbles: greetings when something enters its trigger, lines on
 * damage and death, a sit-near talk with an optional choice menu, and per-visit shop resets.
 * Trigger callbacks and public hooks set flags such as isSaw, isCharacterSitSaw, isWaitSentaku and
 * isOrdered, and Update polls SystemManager state to advance them, so the greeting must play
 * before the sit-near talk can. Text passes through Localize before SystemManager.ChatNewText
 * shows it. Reset restores the backed-up greeting and clears the state flags.
 */
using UnityEngine;
using UnityEngine.Events;
using Opsive.ThirdPersonController.Abilities;

[DisallowMultipleComponent]
[RequireComponent(typeof(CharacterStatus))]
public class ChatEvent : MonoBehaviour
{
    public bool Like1OverAisatu;
    public bool ForCatAtSchool;
    public bool ForChildAtSchool;
    public bool ForCat;
    public bool ForChild;
    public bool ForTime;
    public bool ShopMember;
    public bool ComeNearTalk;
    public bool SitNearTalk;
    public bool SitNearOrder;
    /// <summary>
    /// Marks that the sit-near talk already ran for the current sitting; Update clears it once
    /// SystemManager reports nobody sitting.
    /// </summary>
    public bool isCharacterSitSaw;
    /// <summary>
    /// Set by OnSitNear after the menu is shown; while it is true, Update polls
    /// SystemManager.ChoiceSentakusi.
    /// </summary>
    public bool isWaitSentaku;
    public bool isDamaged;
    public bool isDied;
    /// <summary>
    /// Set after the one-time greeting. It is cleared on trigger exit for non-shop characters or on
    /// shop entry, and the sit-near talk needs it set.
    /// </summary>
    public bool isSaw;
    /// <summary>
    /// Set when a menu choice above 0 comes back; it blocks further sit-near talk unless
    /// AllowAddOrder is on.
    /// </summary>
    public bool isOrdered;
    public bool AllowAddOrder;

    /// <summary>
    /// When ShopEnterINPoint is assigned, trigger exit leaves isSaw alone; for shop members, Update
    /// resets it when the point's Enter flag is raised.
    /// </summary>
    public ShopEnterTrigger ShopEnterINPoint;
    public ShopEnterTrigger ShopEnterOUTPoint;

    private CharacterStatus m_CharacterStatus;

    [SerializeField] EventSentaku m_EventSentaku;
    [SerializeField] EventExitShop m_EventExitShop;

    public string str_Aisatu = string.Empty;
    public string str_Thankyou = string.Empty;
    public string str_SitNearTalk = string.Empty;
    public string str_SentakuTitie = string.Empty;
    public string[] str_Sentaku = new string[] { };
    public string str_NGPlaceNear = string.Empty;
    public string str_NGPlaceFar = string.Empty;
    public string str_HatePlayer = "Get away!";

    /// <summary>
    /// Damage and death lines are picked at random from these arrays, while fire damage uses the
    /// last hot line.
    /// </summary>
    public string[] str_Damage = new string[] { "AUGH!", "Ouch!!", "Gak!!", "Stop it!", "What the hell!?" };
    public string[] str_DamageHot = new string[] { "Oops!", "Ouch!Ouch!", "Oh!It is on fire!" };
    public string[] str_Attack = new string[] { "I must say good-bye to you!" };
    public string[] str_Die = new string[] { "Ahhhhhhhh!" };
    public string[] str_Info = new string[] { string.Empty};

    public float ChatOffsetY = 0.22f;
    public float distance = 4.0f;

    /// <summary>
    /// Greeting cooldown. 0 means idle and Aisatu sets it to 1; Update then adds elapsed seconds
    /// until it passes 15 and zeroes it. A new greeting is allowed at 0 or above 10, so about nine
    /// seconds after the last one.
    /// </summary>
    public float AisatuWait;
    /// <summary>
    /// Copy of the configured greeting taken in Awake; Reset restores str_Aisatu from it after
    /// damage lines overwrite it.
    /// </summary>
    string str_AisatuBU = string.Empty;

    RootMotion.FinalIK.LookAtIK m_LookAtIK;
    CharacterAI m_CharacterAI;
    ChatChange m_ChatChange;

    public string TalkOther=string.Empty;

    void Awake()
    {
        m_CharacterStatus = this.GetComponent<CharacterStatus>();
        m_LookAtIK = this.GetComponent<RootMotion.FinalIK.LookAtIK>();
        m_CharacterAI = this.GetComponent<CharacterAI>();
        // Must run before anything writes str_Aisatu, so the backup holds the configured greeting.
        str_AisatuBU = str_Aisatu;
        m_ChatChange = GetComponent<ChatChange>();
    }

    private void OnTriggerEnter(Collider col)
    {
        // The talk button appears only for a non-trigger Player collider, but Aisatu runs for
        // every entering collider and filters by tag itself.
        if (!col.isTrigger && col.tag == "Player") SystemManager.Instance.CF2_ChangeButtonVisible_Talk(gameObject);
        Aisatu(col);
    }

    private void OnTriggerExit(Collider col)
    {
        if (!col.isTrigger)
        {
            if (col.tag == "Player") SystemManager.Instance.CF2_ChangeButtonVisible_Talk(null);
            // Non-shop characters forget the greeting and stop looking when the player leaves, so
            // the greeting plays again on the next approach.
            if (ShopEnterINPoint == null)
            {
                if (col.tag == "Player")
                {
                    isCharacterSitSaw = false;
                    isSaw = false;
                    LookAtPlayer(false);
                }
            }
        }
    }
    //on sit near
    public void OnSitNear()
    {
        // Talks only when sit-near talk is on, the character is alive and a shop member, and it
        // has not ordered or allows extra orders. Update calls this once per sitting after the
        // greeting.
        if (SitNearTalk && !isDied)
        {
            if(ShopMember)
            {
                if (!isOrdered || AllowAddOrder)
                {
                    LookAtPlayer(true);
                    SystemManager.Instance.ChatNewText(this.gameObject, Localize.Instance.FindChat(str_SitNearTalk), ChatOffsetY);
                    if(SitNearOrder)
                    {
                        if (SystemManager.Instance.InSusiya())
                        {
                            // Choice labels are localized into a new array of equal length; the
                            // chosen index later goes to m_EventSentaku.
                            string[] localizeSentaku = new string[str_Sentaku.GetLength(0)];
                            for (int i = 0; i < str_Sentaku.GetLength(0); i++)
                            {
                                localizeSentaku[i] = Localize.Instance.FindKey(str_Sentaku[i]);
                            }
                            SystemManager.Instance.ShowSentakusi(Localize.Instance.FindChat(str_SentakuTitie), localizeSentaku, null, null);
                            // Update picks up the answer from SystemManager.ChoiceSentakusi while
                            // this is set.
                            isWaitSentaku = true;
                        }
                    }


                }
            }
        }

    }
    //damage
    public void OnDamage(GameObject Attacker, Opsive.ThirdPersonController.Abilities.DamageVisualization.DamageType dtype = Opsive.ThirdPersonController.Abilities.DamageVisualization.DamageType.None)
    {
        // Objects tagged Car ignore damage entirely: no likability change and no line.
        if(this.tag=="Car")
        {
            return;
        }

        // With an attacker, likability drops by 10 toward the player's ID or toward the attacking
        // character's ID, and mood drops by 10. A null attacker skips all of this but still
        // triggers the line.
        if (Attacker != null)
        {
            Debug.Log("is Damaged name=" + this.name);
            if (Attacker.tag == "Player")
            {
                m_CharacterStatus.AddLike(SystemManager.Instance.m_CharacterStatus.ID, -10);
            }
            else
            {
                CharacterStatus cs = Attacker.GetComponent<CharacterStatus>();
                if (cs != null)
                {
                    m_CharacterStatus.AddLike(cs.ID,-10);
                }

            }
            m_CharacterStatus.isMood -= 10;
        }
        //ダメージ　5種ランダム
        string str = string.Empty;
        // Random.Range with int bounds excludes the upper bound, so indexes 0 to Length-1 can come
        // up. The line is stored in str_Aisatu, so the next fallback greeting repeats it until
        // Reset.
        if (dtype != DamageVisualization.DamageType.Fire) { 
            str = Localize.Instance.FindDamage(str_Damage[Random.Range(0, str_Damage.GetLength(0))]);
            SystemManager.Instance.ChatNewText(this.gameObject, str, ChatOffsetY);
            str_Aisatu = str;
        } else

        if (dtype == DamageVisualization.DamageType.Fire && str_DamageHot.GetLength(0) > 0)
        {
            // Fire damage always uses the last entry of str_DamageHot and says nothing when that
            // array is empty.
            str = Localize.Instance.FindDamage(str_DamageHot[str_DamageHot.GetLength(0) - 1]);
            SystemManager.Instance.ChatNewText(this.gameObject, str, ChatOffsetY);
            str_Aisatu = str;
        }
        m_CharacterStatus.SetShapeEyeSmall(30);
    }

    //die
    public void OnDie(GameObject attacker)
    {
        // Setting isDied stops later greetings and sit-near talk.
        isDied = true;
        SystemManager.Instance.ChatNewText(this.gameObject, Localize.Instance.FindDie(str_Die[Random.Range(0, str_Die.GetLength(0))]), ChatOffsetY);
        // Random.Range(0, 2) yields 0 or 1, giving each eye shape an even chance.
        int eyeShape = Random.Range(0, 2);
        if (eyeShape == 0) m_CharacterStatus.SetShapeEyeWhite();
        else m_CharacterStatus.SetShapeEyeClose();

        // Names containing "Keikan" report the death and its attacker to PoliceManager.
        if (this.name.IndexOf("Keikan") >= 0)
        {
            PoliceManager.Instance.PoliceDie(attacker);

        }
        // Non-player characters with WakeupON are queued with StudentManager.
        if (!m_CharacterAI.isPlayerChara && m_CharacterAI.WakeupON)
        {
            StudentManager.Instance.AddWakeUpObj(m_CharacterAI);
        }

        m_CharacterAI.AttackerAdd(attacker);
        m_CharacterAI.AlertCol(15, "Player");
       
    }




    // anazitsuke
    public void Aisatu(Collider col)
    {
        if (ComeNearTalk && !isDied)
        {
            if (col.tag == "Player")
            {
                //プレイヤーにCharacterStatus付いてる
                if (col.gameObject.HasComponent<CharacterStatus>())
                {
                    LookAtPlayer(true);
                    // The look-at runs on every player entry, but the line itself waits for the
                    // cooldown.
                    if (AisatuWait == 0 || AisatuWait > 10)
                    {
                        AisatuWait = 1;

                        // Likability is indexed by the player's ID; below 0 only the hate line
                        // plays.
                        int Like = m_CharacterStatus.Likability[SystemManager.Instance.m_CharacterStatus.ID];
                        //嫌い
                        if (Like < 0)
                        {
                            SystemManager.Instance.ChatNewText(this.gameObject, Localize.Instance.FindChat( str_HatePlayer), ChatOffsetY);
                            m_CharacterStatus.SetShapeEyeSmall(0f);
                            return;
                        }
                        //挨拶
                        if (m_ChatChange!=null && m_ChatChange.CheckChange(col)!=null)
                        {
                            // A ChatChange override wins over the normal greeting and ignores
                            // isSaw, so it can repeat after each cooldown; CheckChange is
                            // evaluated once for the test and again here.
                            SystemManager.Instance.ChatNewText(this.gameObject, Localize.Instance.FindAisatu( m_ChatChange.CheckChange(col)), ChatOffsetY);
                            return;
                        }


                        // Like is never negative here. With Like1OverAisatu, a likability of
                        // exactly 0 keeps the character silent.
                        if (Like >= 0)
                        {


                            if (Like1OverAisatu)
                            {
                                if (Like <= 0) return;
                            }

                            //一回だけ
                            if (!isSaw)
                            {
                                //アナウンス一回黙る
                                if (str_Aisatu.Length <= 0)
                                {
                                    //好感度が0以上なら
                                    if (m_CharacterStatus.Likability[SystemManager.Instance.m_CharacterStatus.ID] > 0)
                                    {
                                        // Reached only when the configured greeting is empty and
                                        // likability is above 0. Otherwise the method returns
                                        // before isSaw is set, so it is tried again later; this
                                        // default stays in str_Aisatu until Reset.
                                        str_Aisatu = "おはよう。";
                                    }
                                    else { return; }
                                }

                                // Cat and child lines come from ChatManager, chosen by this
                                // character's sex, personality, mood and likability, and the child
                                // variant also needs NowPlace above 0. The fallback passes 4 and
                                // the text length in the positions where Chat passes distance and
                                // time.
                                if (ForCatAtSchool && col.gameObject.name.IndexOf("nekoS") >= 0)
                                {
                                    SystemManager.Instance.ChatNewText(this.gameObject, Localize.Instance.FindAisatu(ChatManager.Instance.GetAisatuCat(m_CharacterStatus.Sex, m_CharacterStatus.isPersonality, m_CharacterStatus.isMood, m_CharacterStatus.Likability[SystemManager.Instance.m_CharacterStatus.ID])), ChatOffsetY);
                                }
                                else
                                    if((int) SystemManager.Instance.NowPlace(this.transform.position)>0 && ForChildAtSchool && col.gameObject.name.IndexOf("Child") >= 0)
                                {
                                    SystemManager.Instance.ChatNewText(this.gameObject, Localize.Instance.FindAisatu(ChatManager.Instance.GetAisatuChild(m_CharacterStatus.Sex, m_CharacterStatus.isPersonality, m_CharacterStatus.isMood, m_CharacterStatus.Likability[SystemManager.Instance.m_CharacterStatus.ID])), ChatOffsetY);
                                }
                                else
                                    SystemManager.Instance.ChatNewText(this.gameObject, Localize.Instance.FindChat(str_Aisatu), ChatOffsetY, 4f, str_Aisatu.Length);
                                // Eye shape resets after any of the three greeting branches, and
                                // isSaw then blocks repeats.
                                m_CharacterStatus.SetShapeReset();
                                isSaw = true;
                            }

                        }
                    }
                }
            }
        }


    }

    public void Update()
    {
        if(AisatuWait>0)
        {
            if (AisatuWait <= 15)
            {
                AisatuWait += Time.deltaTime;
            }else
            {
                AisatuWait = 0;
            }
        }

        if (ShopMember)
        {
            if (ShopEnterINPoint != null)
            {

                // The Enter flag is consumed here, so each shop entry resets greeting, sit and
                // order state and fires m_EventExitShop once.
                if (ShopEnterINPoint.Enter)
                {
                    isSaw = false;
                    isCharacterSitSaw = false;
                    isOrdered = false;
                    ShopEnterINPoint.Enter = false;
                    m_EventExitShop.Invoke();
                }
            }
        }

        if (SitNearTalk)
        {
            // The sit-near talk fires once per sitting, and only after the greeting has set isSaw.
            if (!isCharacterSitSaw)
            {
                if(SystemManager.Instance.isCharacterSat)
                {
                    if (isSaw)
                    {
                        isCharacterSitSaw = true;
                        OnSitNear();
                    }
                }
            }
            if(!SystemManager.Instance.isCharacterSat)
            {
                isCharacterSitSaw = false;
            }
        }

        if(isWaitSentaku)
        {
            // A negative ChoiceSentakusi means no answer yet. Any answer is passed to the event,
            // but only one above 0 marks an order: 2 invokes with 2 and sets isOrdered, while 0
            // does not.
            if(SystemManager.Instance.ChoiceSentakusi >= 0)
            {
                isWaitSentaku = false;
                m_EventSentaku.Invoke(SystemManager.Instance.ChoiceSentakusi);
                if (SystemManager.Instance.ChoiceSentakusi > 0)
                {
                    isOrdered = true;
                }
            }
        }


    }

    void LookAtPlayer(bool bl)
    {
        // Nothing happens without a LookAtIK whose solver has a head. True aims it at the player's
        // head before enabling it, and false only disables it.
        if (m_LookAtIK != null && m_LookAtIK.solver.head != null)
        {
            if (bl)
            {
                m_LookAtIK.solver.target = SystemManager.Instance.m_CharacterStatus.Headtrm;
            }
            m_LookAtIK.enabled = bl;
        }


    }

    public void Chat(string str, float distance)
    {
        // Empty text returns before reaching ChatNewText.
        if (str.Length <= 0)
        {
            return;

        }
        SystemManager.Instance.ChatNewText(this.gameObject, str, ChatOffsetY, distance);

    }
    public void Chat(string str, float distance, float time)
    {
        if (str.Length <= 0)
        {
            return;

        }
        SystemManager.Instance.ChatNewText(this.gameObject, str, ChatOffsetY, distance, time);

    }


    /// <summary>
    /// AisatuWait is left alone, so a running cooldown continues.
    /// </summary>
    public void Reset()
    {
        str_Aisatu = str_AisatuBU;
        isCharacterSitSaw = false;
        isWaitSentaku = false;
        isDamaged = false;
        isDied = false;
        isSaw = false;
        isOrdered = false;
    }

    /// <summary>
    /// Copies settings and state from another ChatEvent. Arrays are assigned by reference, so both
    /// components share them, while str_Sentaku, str_SentakuTitie, str_Info, the shop points, the
    /// events and the greeting backup keep their own values.
    /// </summary>
    public void DeepCopy(ChatEvent ce)
    {
        Like1OverAisatu = ce.Like1OverAisatu;
        ForCatAtSchool = ce.ForCatAtSchool;
        ForChildAtSchool = ce.ForChildAtSchool;
        ForCat = ce.ForCat;
        ForChild = ce.ForChild;
        ForTime = ce.ForTime;
        str_Aisatu = ce.str_Aisatu;
        str_Thankyou = ce.str_Thankyou;
        str_SitNearTalk = ce.str_SitNearTalk;
        str_NGPlaceNear = ce.str_NGPlaceNear;
        str_NGPlaceFar = ce.str_NGPlaceFar;
        str_HatePlayer = ce.str_HatePlayer;
        str_Damage = ce.str_Damage;
       str_DamageHot = ce.str_DamageHot;
       str_Attack = ce.str_Attack;
       str_Die = ce.str_Die;
       ShopMember = ce.ShopMember;
       ComeNearTalk = ce.ComeNearTalk;
       SitNearTalk = ce.SitNearTalk;
       SitNearOrder = ce.SitNearOrder;
       isCharacterSitSaw = ce.isCharacterSitSaw;
       isWaitSentaku = ce.isWaitSentaku;
       isDamaged = ce.isDamaged;
       isDied = ce.isDied;
       isSaw = ce.isSaw;
       isOrdered = ce.isOrdered;
     AllowAddOrder = ce.AllowAddOrder;
        ChatOffsetY= ce.ChatOffsetY;
        distance= ce.distance;
        AisatuWait = ce.AisatuWait;
    }
}

/// <summary>
/// Carries the menu index chosen by the player, as read in Update.
/// </summary>
[System.Serializable]
public class EventSentaku : UnityEvent<int> { }
/// <summary>
/// Invoked once per shop entry from Update.
/// </summary>
[System.Serializable]
public class EventExitShop : UnityEvent { }
