/*
 * Handles the answer to an on-screen choice menu. ShowSentaku stores which kind of menu is open
 * and, optionally, the character it concerns, asks SystemManager to show the options, and enables
 * this component. Update then polls SystemManager.Instance.ChoiceSentakusi each frame until it is
 * zero or more, runs the branch for the stored Sentaku value, restores the camera and UI, and
 * disables itself again. For talk menus, the chosen line plus the partner's personality, mood and
 * likability toward the player decide the reply, face shape, animation, likability changes and any
 * money handed over.
 */
using UnityEngine;

public partial class SentakuManager : MonoBehaviour
{
    //インスタンス
    public static SentakuManager Instance;

    /// <summary>
    /// Menu type set by ShowSentaku; Update compares it to pick which branch handles the chosen
    /// option.
    /// </summary>
    public Sentaku sentaku;

    /// <summary>
    /// Each value names one menu whose answers Update knows how to handle; None matches no branch,
    /// so a choice under it only closes the menu.
    /// </summary>
    public enum Sentaku
    {
        None,
        CarPartTimeJob,
        Talk1,
        SpeedUpDown,
    }

    /// <summary>
    /// Whichever instance awakes last becomes Instance, so only one SentakuManager is expected in a
    /// scene.
    /// </summary>
    void Awake()
    {
        //インスタンス格納
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        //選択された
        if (SystemManager.Instance.ChoiceSentakusi >= 0)
        {
            // Status of the player's current character; it receives money from the part-time job
            // and mutual likability from compliments.
            CharacterStatus status = SystemManager.Instance.m_Character.GetComponent<CharacterStatus>();

            // Option numbers are 1-based: option 1 calls SpeedUp and option 2 calls SpeedDown on
            // EventObj's YuenchiSwitchSpeedTrigger; other numbers change nothing.
            if (sentaku == Sentaku.SpeedUpDown)
            {
                YuenchiSwitchSpeedTrigger speedTrigger = EventObj.GetComponent<YuenchiSwitchSpeedTrigger>();
                if (SystemManager.Instance.ChoiceSentakusi == 1)
                {
                    speedTrigger.SpeedUp();
                }
                if (SystemManager.Instance.ChoiceSentakusi == 2)
                {
                    speedTrigger.SpeedDown();
                }
            }

            // Option 1 accepts the job: the partner replies, the options are hidden, the reward
            // movie is started, and 1500 is paid to the player's character. Option 2 only gets a
            // reply.
            if (sentaku == Sentaku.CarPartTimeJob)
            {
                if (SystemManager.Instance.ChoiceSentakusi == 1)
                {
                    EventChara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("おう！"), 5);
                    SystemManager.Instance.HideSentakusi();
                    AdsManager.Instance.PlayMovieReward();
                    SystemManager.Instance.MoneyAddPay(1500, true, status.gameObject);
                }
                if (SystemManager.Instance.ChoiceSentakusi == 2)
                {
                    EventChara.GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("そうか、残念。"), 5);
                }
            }
            else if (sentaku == Sentaku.Talk1)
            {
                // Option n maps to TalkManager.Instance.TalkList[n - 1]. Each block below compares
                // that entry with the Localize.Instance.FindChat result for a fixed line, so
                // TalkList must hold the same localized text for a match.
                if (SystemManager.Instance.ChoiceSentakusi >= 1)
                {
                    Opsive.ThirdPersonController.Abilities.Sit sit = EventChara.GetComponent<Opsive.ThirdPersonController.Abilities.Sit>();
                    // The partner turns its body toward the player only when it has a Sit ability
                    // that is not active; the target keeps the partner's own height, so the turn
                    // stays level. Without a Sit component it does not turn at all.
                    if (sit != null && sit.IsActive == false)
                    {
                        //その人から会話したキャラクターの方を見る
                        EventChara.transform.LookAt(new Vector3(SystemManager.Instance.m_Character.transform.position.x, EventChara.transform.position.y, SystemManager.Instance.m_Character.transform.position.z));
                    }
                    //顔をプレイヤに向ける
                    RootMotion.FinalIK.LookAtIK LtIK = EventChara.GetComponent<RootMotion.FinalIK.LookAtIK>();
                    // The head is aimed through LookAtIK whenever the component exists, even for a
                    // partner that is sitting and did not turn.
                    if (LtIK != null)
                    {
                        LtIK.enabled = true;
                    }
                    // myID indexes the partner's Likability array; eStatus.Likability[myID] is how
                    // much the partner likes the player.
                    int myID = SystemManager.Instance.m_Character.GetComponent<CharacterStatus>().ID;
                    ChatEvent chat = EventChara.GetComponent<ChatEvent>();
                    CharacterStatus eStatus = EventChara.GetComponent<CharacterStatus>();

                    if(TalkManager.Instance.TalkList[SystemManager.Instance.ChoiceSentakusi - 1] == Localize.Instance.FindChat("綺麗だね。") ||
                    TalkManager.Instance.TalkList[SystemManager.Instance.ChoiceSentakusi - 1] == Localize.Instance.FindChat("頭いいよね。") ||
                    TalkManager.Instance.TalkList[SystemManager.Instance.ChoiceSentakusi - 1] == Localize.Instance.FindChat("センスいいね。") ||
                    TalkManager.Instance.TalkList[SystemManager.Instance.ChoiceSentakusi - 1] == Localize.Instance.FindChat("今日の髪型良いね。") ||
                    TalkManager.Instance.TalkList[SystemManager.Instance.ChoiceSentakusi - 1] == Localize.Instance.FindChat("思いやりがあるよね。"))
                    {
                        // A smile is set first. For an attacking (Kougeki) personality or negative
                        // mood it is reset at once, replaced by anger, and a curt reply is picked
                        // from three.
                        eStatus.SetShapeSmile(30.0f);
                        if (eStatus.isPersonality == CharacterStatus.Personality.Kougeki || eStatus.isMood < 0)
                        {
                            eStatus.SetShapeReset();
                            int LowRand = Random.Range(0, 3);
                            if (LowRand == 0)
                            {
                                chat.Chat(Localize.Instance.FindChat("は？バカにしてんの？"), 5);
                            }
                            if (LowRand == 1)
                            {
                                chat.Chat(Localize.Instance.FindChat("当たり前。"), 5);
                            }
                            if (LowRand == 2)
                            {
                                chat.Chat(Localize.Instance.FindChat("だから？"), 5);
                            }
                            eStatus.SetShapeAnger(0);
                        }
                        else if (eStatus.isPersonality == CharacterStatus.Personality.Akarui || eStatus.isPersonality == CharacterStatus.Personality.Kappatu)
                        {
                            eStatus.SetShapeSmile(30.0f);
                            // Random.Range with int arguments excludes the upper bound, so 0, 1 or
                            // 2 is drawn here, each with one-third chance.
                            int LowRand = Random.Range(0, 3);
                            if (LowRand == 0)
                            {
                                // Only Sex values 0 and 1 have a reply; for any other value the
                                // LowRand 0 case says nothing.
                                if (eStatus.Sex == 0)
                                {
                                    chat.Chat(Localize.Instance.FindChat("おう！ありがとな。"), 5);
                                }
                                if (eStatus.Sex == 1)
                                {
                                    chat.Chat(Localize.Instance.FindChat("ありがとう。優しいね。"), 5);
                                }
                            }
                            else if (LowRand == 1)
                            {
                                chat.Chat(Localize.Instance.FindChat("冗談はほどほどにね。"), 5);
                            }
                            else if (LowRand == 2)
                            {
                                chat.Chat(Localize.Instance.FindChat("ありがとう！"), 5);
                            }
                        }
                        else if (eStatus.isPersonality == CharacterStatus.Personality.Futu)
                        {
                            eStatus.SetShapeSmile(30.0f);
                            int LowRand = Random.Range(0, 2);
                            if (LowRand == 0)
                            {
                                chat.Chat(Localize.Instance.FindChat("冗談はほどほどにね。"), 5);
                            }
                            else if (LowRand == 1)
                            {
                                chat.Chat(Localize.Instance.FindChat("ありがとう！"), 5);
                            }
                        }
                        else if (eStatus.isPersonality == CharacterStatus.Personality.Otonasii || eStatus.isPersonality == CharacterStatus.Personality.Null)
                        {
                            eStatus.SetShapeSmile(30.0f);
                            chat.Chat(Localize.Instance.FindChat("ありがとう・・・"), 5);
                        }
                        else
                        {
                            eStatus.SetShapeSmile(30.0f);
                            chat.Chat(Localize.Instance.FindChat("ありがとう・・・"), 5);
                        }
                        // Likability rises only in exactly the cases that kept the smile. Example:
                        // a Futu partner with mood 0 gains +2 toward the player, and the player
                        // gains +2 toward the partner. A Kougeki partner, or one with mood -1,
                        // changes neither.
                        if (eStatus.isPersonality != CharacterStatus.Personality.Kougeki && eStatus.isMood >= 0)
                        {
                            eStatus.AddLike(myID, 2);
                            status.AddLike(eStatus.ID, 2);
                        }
                    }

                    // Asking for money is refused when mood is below 0, the personality is
                    // Kougeki, or likability is below 10. Refusal costs 1 likability. Only mood
                    // above 10 or likability above 10 gets money; likability of exactly 10 with
                    // mood 10 or less gets a plain reply.
                    if (TalkManager.Instance.TalkList[SystemManager.Instance.ChoiceSentakusi - 1] == Localize.Instance.FindChat("お金ちょうだい。"))
                    {
                        if (eStatus.isMood < 0 || eStatus.isPersonality == CharacterStatus.Personality.Kougeki || eStatus.Likability[myID] < 10)
                        {
                            int LowRand = Random.Range(0, 2);
                            if (LowRand == 0)
                            {
                                chat.Chat(Localize.Instance.FindChat("は？"), 5);
                            }
                            if (LowRand == 1)
                            {
                                chat.Chat(Localize.Instance.FindChat("頭おかしい？"), 5);
                                eStatus.GetComponent<Opsive.ThirdPersonController.RigidbodyCharacterController>().TryStartGenericAnime(string.Empty, "talk_kurukuru", false, false);
                            }
                            eStatus.SetShapeReset();
                            eStatus.AddLike(myID, -1);
                        }
                        else if (eStatus.isMood > 10 || eStatus.Likability[myID] > 10)
                        {
                            // Giving branch. By this point mood is at least 0 and likability at
                            // least 10.
                            if (eStatus.Sex == 0)
                            {
                                chat.Chat(Localize.Instance.FindChat("ほらよ。"), 5);
                            }
                            else
                            {
                                chat.Chat(Localize.Instance.FindChat("はい、どうぞ。"), 5);
                            }
                            // GiveChara tells the partner whom the give animation hands to.
                            // StopTalkWait keeps its AI from leaving for 3 seconds.
                            eStatus.GetComponent<Opsive.ThirdPersonController.RigidbodyCharacterController>().TryStartGenericAnime(string.Empty, "Give01", false, false);
                            eStatus.GiveChara = SystemManager.Instance.m_Character;
                            status.transform.LookAt(eStatus.transform);

                            if (sit != null && sit.IsActive == false)
                            {
                                eStatus.transform.LookAt(SystemManager.Instance.m_Character.gameObject.transform);
                            }
                            eStatus.GetComponent<CharacterAI>().StopTalkWait = 3.0f;

                            // A partner with no money is treated as having 100, so the player can
                            // still be paid.
                            int money = eStatus.Money;
                            if (money <= 0)
                            {
                                money = 100;
                            }
                            // likeInt is at least 10 here, because refusals were filtered out
                            // above, so the guard against zero only matters if those checks
                            // change.
                            int likeInt = eStatus.isMood + eStatus.Likability[myID];
                            if (likeInt == 0)
                            {
                                likeInt = 1;
                            }
                            // The two divisions bring the gift close to mood plus likability,
                            // capped by the partner's money. Example: money 1000, likeInt 20 gives
                            // 1000/20 = 50, then 1000/50 = 20. Example: money 100, likeInt 150
                            // gives 0, raised to 1, then 100/1 = 100.
                            int moneyGive = money / likeInt;
                            if (moneyGive == 0)
                            {
                                moneyGive = 1;
                            }
                            moneyGive = money / moneyGive;
                            if (moneyGive <= 0)
                            {
                                moneyGive = 5;
                            }

                            //お金を支払う
                            SystemManager.Instance.MoneyAddPay(moneyGive, true, status.gameObject);

                            // Each gift lowers the partner's mood by 1 while it is positive and
                            // always lowers likability by 1. Repeated requests therefore drift
                            // toward the refusal thresholds.
                            if (eStatus.isMood > 0)
                            {
                                eStatus.AddMood(-1);
                            }
                            eStatus.AddLike(myID, -1);
                        }
                        else
                        {
                            chat.Chat(Localize.Instance.FindChat("当我们接近的时候..."), 5);
                        }

                    }

                    // These four lines always reset the face to anger and cost 3 likability toward
                    // the player, whatever the partner's personality or mood.
                    if (TalkManager.Instance.TalkList[SystemManager.Instance.ChoiceSentakusi - 1] == Localize.Instance.FindChat("お前バカだろ。") ||
                    TalkManager.Instance.TalkList[SystemManager.Instance.ChoiceSentakusi - 1] == Localize.Instance.FindChat("ブサイクだね。") ||
                    TalkManager.Instance.TalkList[SystemManager.Instance.ChoiceSentakusi - 1] == Localize.Instance.FindChat("デブだね。") ||
                    TalkManager.Instance.TalkList[SystemManager.Instance.ChoiceSentakusi - 1] == Localize.Instance.FindChat("気持ち悪いよ。"))
                    {
                        eStatus.SetShapeReset();
                        eStatus.SetShapeAnger(0);
                        eStatus.AddLike(myID, -3);
                        // One of six replies is drawn with equal chance; only draw 2 also plays an
                        // animation.
                        int LowRand = Random.Range(0, 6);
                        if (LowRand == 0)
                        {
                            chat.Chat(Localize.Instance.FindChat("はいはい、そうですね。"), 5);
                        }
                        if (LowRand == 1)
                        {
                            chat.Chat(Localize.Instance.FindChat("お前が言うな。"), 5);
                        }
                        if (LowRand == 2)
                        {
                            chat.Chat(Localize.Instance.FindChat("お前は能無しだろ？"), 5);
                            eStatus.GetComponent<Opsive.ThirdPersonController.RigidbodyCharacterController>().TryStartGenericAnime(string.Empty, "talk_kurukuru", false, false);
                        }
                        if (LowRand == 3)
                        {
                            chat.Chat(Localize.Instance.FindChat("意地悪だな！"), 5);
                        }
                        if (LowRand == 4)
                        {
                            chat.Chat(Localize.Instance.FindChat("訴えてやる！"), 5);
                        }
                        if (LowRand == 5)
                        {
                            chat.Chat(Localize.Instance.FindChat("お前サイアクだな。"), 5);
                        }
                    }

                    // The reply depends only on likability: above 40 accepts, below 0 refuses
                    // angrily, 0 to 40 declines politely at random. Likability does not change in
                    // any case.
                    if (TalkManager.Instance.TalkList[SystemManager.Instance.ChoiceSentakusi - 1] == Localize.Instance.FindChat("付き合わない？"))
                    {
                        if (eStatus.Likability[myID] > 40)
                        {
                            chat.Chat(Localize.Instance.FindChat("いいよ。"), 5);
                        }
                        else if (eStatus.Likability[myID] < 0)
                        {
                            eStatus.SetShapeAnger(0);
                            chat.Chat(Localize.Instance.FindChat("無理だろ。"), 5);
                            eStatus.GetComponent<Opsive.ThirdPersonController.RigidbodyCharacterController>().TryStartGenericAnime(string.Empty, "talk_deney", false, false);
                        }
                        else
                        {
                            int LowRand = Random.Range(0, 2);
                            if (LowRand == 0)
                            {
                                chat.Chat(Localize.Instance.FindChat("ごめん、価値観違うよね。"), 5);
                                eStatus.GetComponent<Opsive.ThirdPersonController.RigidbodyCharacterController>().TryStartGenericAnime(string.Empty, "talk_surprise", false, false);
                            }
                            if (LowRand == 1)
                            {
                                chat.Chat(Localize.Instance.FindChat("ごめん、他に好きな人がいるんだ。"), 5);
                                eStatus.GetComponent<Opsive.ThirdPersonController.RigidbodyCharacterController>().TryStartGenericAnime(string.Empty, "talk_surprise02", false, false);
                            }
                        }
                    }
                }
            }
            // Runs after any chosen option, including 0 or an option no branch handles. Disabling
            // stops Update from acting on the same ChoiceSentakusi again next frame, until
            // ShowSentaku re-enables it.
            SentakuClose();
            this.enabled = false;
        }
    }
    /// <summary>
    /// Opens a menu. sentakuType decides how Update will treat the answer, and a non-null gobj
    /// becomes EventChara. When gobj is null, the previous EventChara is kept.
    /// </summary>
    public void ShowSentaku(Sentaku sentakuType, string title, string[] sentakusi, GameObject gobj = null)
    {

        sentaku = sentakuType;

        if (gobj != null)
        {
            EventChara = gobj;
        }

        //選択肢タイトルの作成
        SystemManager.Instance.ShowSentakusi(title, sentakusi);

        // Enabling starts the per-frame polling in Update for the player's answer.
        this.enabled = true;
    }
    /// <summary>
    /// Undoes the menu's presentation: the camera goes back to normal and the operation canvas with
    /// messages and commands is shown again.
    /// </summary>
    private void SentakuClose()
    {
        Debug.Log("SentakuClose() ");
        //カメラを元に戻す
        SystemManager.Instance.CameraReset();
        //メッセージ、イベントコマンドなどを表示
        SystemManager.Instance.SousaCanvasActive(true);
    }
}
