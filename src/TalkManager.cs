/*
 * Carries out the talk-menu option the player picked for another character. Each frame, Update
 * reads SystemManager's ChoiceSentakusi, re-reads the player and partner status from the player's
 * GiveChara, and runs the matching action. Most actions compare the partner's Likability entry for
 * the player's ID against thresholds and show a localized chat bubble. Some also play animations,
 * aim LookAtIK, change the partner's AI mode, or freeze player input and restore it later through
 * an Invoke of OnAllowGameplayInputTPC. Talk, Status and the part-time branch of Other open
 * another screen and set NextSentaku, which stops Update from closing the choice UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using RootMotion.FinalIK;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;

public partial class TalkManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened TalkManager.
    /// </summary>
    public static TalkManager Instance;

    /// <summary>
    /// Update assigns this just before it dispatches, so the action methods depend on Update having
    /// run first.
    /// </summary>
    private CharacterStatus m_CharacterStatus;  //自分
    private CharacterStatus g_Status; //相手

    [SerializeField]Text OtherText;
    /// <summary>
    /// Update clears this at the start of every frame, and actions that open a follow-up screen set
    /// it. While it is true, the end of that same Update skips SentakuClose.
    /// </summary>
    bool NextSentaku;

    /// <summary>
    /// Talk rebuilds this on every call and turns it into the option array, so after a call it
    /// holds five localized lines.
    /// </summary>
    public List<string> TalkList = new List<string>();


    /// <summary>
    /// Talk needs at least three entries here; otherwise the loop that picks a third distinct index
    /// can never finish.
    /// </summary>
    string[] TalkCompliment = new string[]
    {
        "綺麗だね。","頭いいよね。","センスいいね。","今日の髪型良いね。","思いやりがあるよね。",
    };

    string[] TalkComplimentReply = new string[]
    {
        "ありがとう。優しいね。","冗談はほどほどにね。","は？バカにしてんの？","当たり前。","だから？",
    };

    /// <summary>
    /// Talk takes two distinct entries from this array.
    /// </summary>
    string[] TalkBelittle = new string[]
    {
        "お前バカだろ。","ブサイクだね。","デブだね。","気持ち悪いよ。",
    };

    string[] TalkBelittleReply = new string[]
    {
        "はいはい、そうですね。","お前が言うな。","お前は能無しだろ？","意地悪だな！","訴えてやる!","お前サイアクだな。",
    };

    /// <summary>
    /// Only index 0 is read, and only as the alternative to Talk's third compliment.
    /// </summary>
    string[] TalkGivemeMoney = new string[]
    {
        "お金ちょうだい。",
    };

    string[] TalkGivemeMoneyReply = new string[]
    {
        "ほらよ。","は？","頭おかしい？",
    };

    string[] TalkConfess = new string[]
    {
        "付き合わない？",
    };

    string[] TalkConfessReply = new string[]
    {
        "いいよ。","ごめん、価値観違うよね。","無理だろ。","ごめん、他に好きな人がいるんだ。",
    };


    void Awake()
    {
        //シングルトン
        Instance = this;
    }

    /// <summary>
    /// Shows the text on the extra-option button and turns the button on; Other later decides what
    /// to do by searching this same text.
    /// </summary>
    public void SetOther(string str)
    {
        OtherText.text = str;
        OtherButton.SetActive(true);
    }

    public void HideOther()
    {
        OtherText.text = string.Empty;
        OtherButton.SetActive(false);
    }

    /// <summary>
    /// Chooses what the extra option does only by searching its label for English or Japanese
    /// keywords. The three checks are independent ifs, so a label that contains several keywords
    /// runs every matching branch.
    /// </summary>
    public void Other()
    {
        if (OtherText.text.IndexOf("HEAL") >= 0 || OtherText.text.IndexOf("回復") >= 0) {
            //回復
            int HealPrice = 0;
            // The price comes from the label: a label containing "3000" costs 3000, and any other
            // heal label leaves the price at 0 and heals for free.
            if (OtherText.text.IndexOf("3000") >= 0)
            {
                HealPrice = 3000;
            }
            if (m_CharacterStatus.Money < HealPrice)
            {
                SystemManager.Instance.MessageAdd(Localize.Instance.FindKey("You dont have enough money"));
                SoundManager.Instance.PlaySe("buis");
                // When the player cannot pay, the chosen option is reset to 0 after the message
                // and the sound.
                SystemManager.Instance.ChoiceSentakusi = 0;
            }else {
                // Pays by passing the negated price to MoneyAddPay, then heals the player by its
                // full MaxHealth.
                SystemManager.Instance.MoneyAddPay(-HealPrice, true);
                CharacterHealth ch = SystemManager.Instance.m_Character.GetComponent<CharacterHealth>();
                ch.Heal(ch.MaxHealth);
            }
        }

        if (OtherText.text.IndexOf("Information") >= 0 || OtherText.text.IndexOf("情報") >= 0) {
            //情報
            ChatEvent ce = g_chara.GetComponent<ChatEvent>();
            // Shows the partner's first str_Info entry, run through the chat lookup, for 4
            // seconds.
            ce.Chat(Localize.Instance.FindChat(ce.str_Info[0]), 4f);
        }

        if (OtherText.text.IndexOf("Part time job") >= 0 || OtherText.text.IndexOf("アルバイト") >= 0)
        {
            //アルバイト
            string[] choices = new string[] { "OK", "Cancel" };
            string info= Localize.Instance.FindChat( "店番頼んでいい？テレビ見てていいから。（広告表示）");
            // Opens an OK/Cancel choice of kind CarPartTimeJob for the partner. Hiding this panel
            // and setting NextSentaku stops Update from resetting the camera and control canvas
            // while that choice is open.
            SentakuManager.Instance.ShowSentaku(SentakuManager.Sentaku.CarPartTimeJob, info, choices, g_chara);
            

            this.gameObject.SetActive(false);
            NextSentaku = true;
        }
    }

    /// <summary>
    /// At likability 10 or more, the pair greet each other fully. From 0 to 9 the partner only
    /// answers with a short bubble, and below 0 with a different one.
    /// </summary>
    public void Hello()
    {
        //こんにちわ

        //好感度上昇
        int like  = g_chara.GetComponent<CharacterStatus>().Likability[m_CharacterStatus.ID];

        //挨拶
        if (like >= 10)
        {
            // Both characters play greet_02 and show the same greeting bubble for 4 seconds.
            m_CharacterStatus.GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("greet_02", "greet_02");
            m_CharacterStatus.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("你好!"), 4f);
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("你好!"), 4f);
            RigidbodyCharacterController cc = g_chara.GetComponent<RigidbodyCharacterController>();
            cc.TryStartGenericAnime("greet_02", "greet_02");
            cc.StopMovement();

            Sit sit = g_Status.GetComponent<Sit>();
            // The partner is turned toward the player only if it has a Sit ability that is not
            // active; a partner without Sit is not turned.
            if (sit != null && !sit.IsActive)
            {
                g_Status.transform.LookAt(new Vector3(m_CharacterStatus.transform.position.x, g_Status.transform.position.y, m_CharacterStatus.transform.position.z));
            }

            // Each character's LookAtIK, if present, is switched on and aimed at the other's
            // Headtrm.
            LookAtIK look = g_Status.GetComponent<LookAtIK>();
            if (look != null)
            {
                look.enabled = true;
                look.solver.target = m_CharacterStatus.Headtrm;
            }

            LookAtIK look2 = m_CharacterStatus.GetComponent<LookAtIK>();
            if (look2 != null)
            {
                look2.enabled = true;
                look2.solver.target = g_Status.Headtrm;
            }

            m_CharacterStatus.transform.LookAt(new Vector3(g_Status.transform.position.x, m_CharacterStatus.transform.position.y, g_Status.transform.position.z));

            // Matches the 3-second delay of the Invoke below.
            g_Status.GetComponent<CharacterAI>().StopTalkWait = 3f;

            // Likability rises by 1 in both directions.
            int likeup = 1;
            g_Status.AddLike(m_CharacterStatus.ID, likeup);
            m_CharacterStatus.AddLike(g_Status.ID, likeup);

            // Player input is turned off through the OnAllowGameplayInput event and the
            // ControllerHandler. OnAllowGameplayInputTPC turns both back on 3 seconds later.
            EventHandler.ExecuteEvent(SystemManager.Instance.m_Character, "OnAllowGameplayInput", false);
            SystemManager.Instance.m_Character.GetComponent<ControllerHandler>().enabled = false;

            SystemManager.Instance.m_Character.GetComponent<CharacterAI>().StopMove();
            // Invoke finds the method by this string, so renaming OnAllowGameplayInputTPC would
            // stop input from ever coming back.
            Invoke("OnAllowGameplayInputTPC", 3f);


        }
        else if (like >= 0)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("Hi."), 4f);
        }
        else if (like < 0)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("Huh? Who?"), 4f);
        }

    }

    /// <summary>
    /// At likability 10 or more, the partner agrees, stands up if it is sitting, and starts
    /// DefendStart with the player. From 1 to 9 it gives a busy reply, and at 0 or below a
    /// questioning one.
    /// </summary>
    public void Comeon()
    {
        //来て
        LookAtIK look = g_Status.GetComponent<LookAtIK>();
        if (look != null)
        {
            look.enabled = true;
        }

        int like = g_chara.GetComponent<CharacterStatus>().Likability[m_CharacterStatus.ID];

        if(like >= 10)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("OK."), 4f);
            Sit sit = g_chara.GetComponent<Sit>();
            if (sit != null && sit.IsActive)
            {
                sit.StopAbility();
            }
            CharacterAI cai = g_chara.GetComponent<CharacterAI>();
            cai.DefendStart(SystemManager.Instance.m_Character);
            // This is integer division: like 40 adds 30/15 = 2, while like 24 adds 14/15 = 0, and
            // so does anything up to 24.
            cai.Speed += (like-10) / 15;
            //ボスのレンダラー非表示
            if(cai.name.IndexOf("2_sentaiWhite (Mob)") >= 0)
            {
                cai.GetComponentInChildren<IsRendered>().enabled = false;
            }
        }else if (like > 0)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("对不起，我现在很忙。"), 4f);
        }

        // This is a separate if, but its range does not overlap the branches above, so exactly one
        // bubble is shown.
        if (like <= 0)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("嗯？为什么?"), 4f);
        }


    }

    /// <summary>
    /// Like 10 or more makes the partner stop defending and go Idle. Like 2 to 9 gets the busy
    /// reply, like 0 or 1 falls to the third branch, and negative values get a random joke reply.
    /// </summary>
    public void Wait()
    {
        //待て
        LookAtIK look = g_Status.GetComponent<LookAtIK>();
        if (look != null)
        {
            look.enabled = true;
        }

        int like = g_chara.GetComponent<CharacterStatus>().Likability[m_CharacterStatus.ID];
        
        if(like >= 10)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("OK."), 4f);
            CharacterAI cai = g_chara.GetComponent<CharacterAI>();
            cai.DefendHuman = false;
            cai.ChangeMoveMode(CharacterAI.MoveMode.Idle);
        }else if(like > 1)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("对不起，我现在很忙。"), 4f);
        }else if(like < 10 && like >= 0)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("嗯？为什么？"), 4f);
        }
        else
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat(ChatRandomKidding()), 4f);
        }

    }

    /// <summary>
    /// Unlike Talk and Status, this leaves NextSentaku false. If the waiting flag is already off in
    /// this frame, Update still calls SentakuClose after it.
    /// </summary>
    public void Give()
    {
        //あげる

        gameObject.SetActive(false);
        ItemListManager.Instance.ShowCharacterItem(ItemListManager.ItemAction.Give);
    }

    /// <summary>
    /// A negative likability is first raised, then the reply bubble is chosen from the updated
    /// value.
    /// </summary>
    public void Apologize()
    {
        //謝る
        LookAtIK look = g_Status.GetComponent<LookAtIK>();
        if (look != null)
        {
            look.enabled = true;
        }

        CharacterStatus Status = g_chara.GetComponent<CharacterStatus>();  //相手
        CharacterAI cai = Status.GetComponent<CharacterAI>();  //相手
        int like =Status.Likability[m_CharacterStatus.ID];
        if(like < 0)
        {
            //上昇処理
            if((like + 10) > 0)
            {
                like = - Status.Likability[m_CharacterStatus.ID];
            }
            else
            {
                like = 10;
            }
            Status.AddLike(m_CharacterStatus.ID,like);
            // Re-read so that the bubble and the check below use the value after AddLike.
            like = Status.Likability[m_CharacterStatus.ID];
        }

        if(like >= 10)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("...?"), 4f);
        }else if(like >= 0)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("Huh!?"), 4f);
        }else if(like < 0)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("I will never forgive you!"), 4f);   //もう絶対に許さないぞ！
        }

        // A partner that is chasing or attacking is calmed to Idle only if the stored likability
        // is now above 0.
        if(cai.isMoveMode == CharacterAI.MoveMode.Chase || cai.isMoveMode == CharacterAI.MoveMode.Attack)
        {
            if (Status.Likability[m_CharacterStatus.ID] > 0)
            {
                cai.ChangeMoveMode(CharacterAI.MoveMode.Idle);
            }
        }
    }

    /// <summary>
    /// Builds five options and shows them as a Talk1 choice for the partner: two distinct
    /// compliments, a third compliment or the money request, and two distinct belittling lines.
    /// </summary>
    public void Talk()
    {
        
        TalkList.Clear();

        // The integer Random.Range excludes its maximum, so this gives 0 or 1 and picks the money
        // request about half the time.
        bool Kane = Random.Range(0,2) == 1; //お金ちょうだい

        //褒める
        int r1 = Random.Range(0, TalkCompliment.GetLength(0));
        TalkList.Add(Localize.Instance.FindChat(TalkCompliment[r1]));

        int r2 = Random.Range(0,TalkCompliment.GetLength(0));
        // A collision moves to the next index and wraps around: with five compliments, r1 = 4 and
        // r2 = 4 gives r2 = 5, which wraps to 0.
        if (r1 == r2)
        {
            r2++;
            if (r2 > TalkCompliment.GetLength(0) - 1)
            {
                r2 = 0;
            }
        }
        TalkList.Add(Localize.Instance.FindChat(TalkCompliment[r2]));

        if (!Kane)
        {
            int r3 = Random.Range(0, TalkCompliment.GetLength(0));
            if (r1 == r3)
            {
                r3++;
                if (r3 > TalkCompliment.GetLength(0) - 1)
                {
                    r3 = 0;
                }
            }
            // Keeps stepping until r3 differs from both earlier picks; for example, r1 = 0, r2 = 1
            // and r3 = 0 step to 1 and then 2.
            while (r2 == r3 || r1 == r3)
            {
                r3++;
                if (r3 > TalkCompliment.GetLength(0) - 1)
                {
                    r3 = 0;
                }
            }
            TalkList.Add(Localize.Instance.FindChat(TalkCompliment[r3]));
        }
        //お金ちょうだい
        if (Kane)
        {
            TalkList.Add(Localize.Instance.FindChat(TalkGivemeMoney[0]));
        }

        //けなす
        int r4 = Random.Range(0, TalkBelittle.GetLength(0));
        TalkList.Add(Localize.Instance.FindChat(TalkBelittle[r4]));

        int r5 = Random.Range(0, TalkBelittle.GetLength(0));
        // Uses the same step-and-wrap as the compliments, so the two belittling lines always
        // differ as long as the array has at least two entries.
        if (r4 == r5)
        {
            r5++;
            if (r5 > TalkBelittle.GetLength(0) - 1)
            {
                r5 = 0;
            }
        }
        TalkList.Add(Localize.Instance.FindChat(TalkBelittle[r5]));



        string info = Localize.Instance.FindChat(string.Empty);

        string[] choices = TalkList.ToArray();
        SentakuManager.Instance.ShowSentaku(SentakuManager.Sentaku.Talk1, info, choices, g_chara);

        this.gameObject.SetActive(false);
        // Keeps Update from closing the UI behind the new choice in this frame.
        NextSentaku = true;

    }

    /// <summary>
    /// Like 70 or more plays a kiss. Like 21 to 69 and like 1 to 20 each get their own refusal, and
    /// 0 or below gets a random joke reply.
    /// </summary>
    public void Kiss()
    {
        //キス
        int like = g_chara.GetComponent<CharacterStatus>().Likability[m_CharacterStatus.ID];

        if (like >= 70)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("OK."), 4f,1.2f);

            // Each character's animation depends on its own Sex: 0 uses kiss_00N, and any other
            // value uses f02_kiss_00N.
            string name = "f02_kiss_00N";
            if (m_CharacterStatus.Sex == 0)
            {
                name = "kiss_00N";
            }
            m_CharacterStatus.GetComponent<RigidbodyCharacterController>().TryStartGenericAnime(name,name);

            if (g_chara.GetComponent<Sit>() != null && g_chara.GetComponent<Sit>().IsActive)
            {
                g_chara.GetComponent<Sit>().StopAbility();
            }

            LookAtIK look = g_Status.GetComponent<LookAtIK>();
            if (look != null)
            {
                look.enabled = true;
                look.solver.target = m_CharacterStatus.Headtrm;
            }

            LookAtIK look2 = m_CharacterStatus.GetComponent<LookAtIK>();
            if (look2 != null)
            {
                look2.enabled = true;
                look2.solver.target = g_Status.Headtrm;
            }

            //プレイヤーの物理コンポーネント
            Rigidbody playerBody = m_CharacterStatus.gameObject.GetComponent<Rigidbody>();
            // Both bodies become kinematic with all position and rotation frozen, so physics does
            // not move them while they are placed together.
            playerBody.isKinematic = true;
            playerBody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

            EventHandler.ExecuteEvent(SystemManager.Instance.m_Character, "OnAllowGameplayInput", false);
            SystemManager.Instance.m_Character.GetComponent<ControllerHandler>().enabled = false;
            // Input comes back after 5 seconds, matching the partner's StopTalkWait set below.
            Invoke("OnAllowGameplayInputTPC", 5f);

            RigidbodyCharacterController cc = g_chara.GetComponent<RigidbodyCharacterController>();
            name = "f02_kiss_00N";
            if (g_Status.Sex == 0)
            {
                name = "kiss_00N";
            }
            cc.TryStartGenericAnime(name, name);
            cc.StopMovement();

            //相手の物理コンポーネント
            Rigidbody partnerBody = g_Status.gameObject.GetComponent<Rigidbody>();
            partnerBody.isKinematic = true;
            partnerBody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;


            // The gap is 0.39 by default, 0.34 when both Sex values are 1, and 0.45 when both are
            // 0.
            float tateru = 0.39f;
            //女同士の場合
            if (g_Status.Sex == 1 && m_CharacterStatus.Sex == 1)
            {
                tateru = 0.34f;
            }
            //男同士の場合
            if (g_Status.Sex == 0 && m_CharacterStatus.Sex == 0)
            {
                tateru = 0.45f;
            }

            // The partner is placed at the player's local position plus the gap along the
            // parent-space z axis, not along the player's facing. Both then turn toward each other
            // on the horizontal plane.
            g_Status.transform.localPosition = m_CharacterStatus.transform.localPosition + new Vector3(0, 0, tateru);
            g_Status.transform.LookAt(new Vector3(m_CharacterStatus.transform.position.x, g_Status.transform.position.y, m_CharacterStatus.transform.position.z));
            m_CharacterStatus.transform.LookAt(new Vector3(g_Status.transform.position.x, m_CharacterStatus.transform.position.y, g_Status.transform.position.z));
            g_Status.GetComponent<CharacterAI>().StopTalkWait = 5f;

            //好感度アップ
            g_Status.AddLike(m_CharacterStatus.ID, 1);
        }
        else if (like > 20)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("当我们接近的时候..."), 4f);
        }
        else if (like > 0)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("不，谢谢。"), 4f);
        }

        if (like <= 0)
        {
            g_chara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat(ChatRandomKidding()), 4f);
        }
    }

    public string ChatRandomKidding()
    {
        string[] str = new string[] { "你开玩笑吧？", "别开玩笑了！", "嘿！别胡闹了." };
        // The integer Random.Range yields 0 to 2, one index for each of the three entries.
        int r = Random.Range(0, 3);
        return str[r];
    }
    /// <summary>
    /// Hides this panel, shows the partner's status, and sets NextSentaku so Update does not close
    /// the choice UI.
    /// </summary>
    public void Status()
    {
        //ステータスを見る
        this.gameObject.SetActive(false);
        StatusManager.Instance.ShowStatus(g_chara);
        NextSentaku = true;
    }

    // Update is called once per frame
    void Update()
    {
        //選択肢を指定して実行中に消えた場合
        NextSentaku = false;

        // A positive ChoiceSentakusi is the picked option. Values 1 to 9 map in order to Hello,
        // Comeon, Give, Apologize, Wait, Talk, Kiss, Status and Other; any other value runs
        // nothing.
        if (SystemManager.Instance.ChoiceSentakusi >= 1)
        {
            int kettei = SystemManager.Instance.ChoiceSentakusi;

            // If GiveChara is null or has no CharacterStatus, the check below skips every action.
            m_CharacterStatus = SystemManager.Instance.m_Character.GetComponent<CharacterStatus>();
            g_chara = m_CharacterStatus.GiveChara;
            if (g_chara != null)
            {
                g_Status = g_chara.GetComponent<CharacterStatus>();
            }

            if (g_chara != null && g_Status != null)
            {
                //お話し
                //こんにちわ
                if (kettei == 1)
                {
                    //こんにちわ
                    Hello();
                }

                //来て
                if (kettei == 2)
                {
                    //来て
                    Comeon();
                }

                //あげる
                if (kettei == 3)
                {
                    Give();
                }

                //謝る
                if (kettei == 4)
                {
                    Apologize();
                }

                //待て
                if (kettei == 5)
                {
                    Wait();
                }

                //話す

                if (kettei == 6)
                {
                    Talk();
                }

                //キス
                if (kettei == 7)
                {
                    Kiss();
                }

                //ステータスを見る
                if (kettei == 8)
                {
                    Status();
                }

                //そのたお話し
                if (kettei == 9)
                {
                    Other();
                }

            }
        }


        //選択肢を指定して実行中に消えた場合の不具合対策
        if (!SystemManager.Instance.isWaitingSentaku)
        {
            // Once no choice is awaited, the panel hides. The camera and control canvas are reset
            // unless an action in this frame opened another screen.
            this.gameObject.SetActive(false);
            if (!NextSentaku)
            {
                SentakuClose();
            }
        }

    }

    public void UpdateSentakusiCanvas(List<ItemSub> isubs)
    {

    }
    /// <summary>
    /// 選択肢を閉じる
    /// </summary>
    private void SentakuClose()
    {
        // Restores the camera and shows the control canvas again.
        SystemManager.Instance.CameraReset();

        SystemManager.Instance.SousaCanvasActive(true);
    }

    void OnAllowGameplayInputTPC()
    {
        // Called by name from Hello and Kiss. It switches off the player's LookAtIK, stops its AI
        // movement, and re-enables gameplay input and the ControllerHandler.
        LookAtIK lookTPC = m_CharacterStatus.GetComponent<LookAtIK>();
        if (lookTPC != null)
        {
            lookTPC.enabled = false;
        }

        SystemManager.Instance.m_Character.GetComponent<CharacterAI>().StopMove();
        EventHandler.ExecuteEvent(SystemManager.Instance.m_Character, "OnAllowGameplayInput", true);
        SystemManager.Instance.m_Character.GetComponent<ControllerHandler>().enabled = true;

    }
}
