using System.Linq;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using Opsive.ThirdPersonController.UI;
using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    // B7: talking to an NPC through the talk menu (TalkManager) and its "talk" choices (SentakuManager).
    public class TalkTests : Play
    {
        static readonly string[] Compliments = { "綺麗だね。", "頭いいよね。", "センスいいね。", "今日の髪型良いね。", "思いやりがあるよね。" };
        static readonly string[] Insults = { "お前バカだろ。", "ブサイクだね。", "デブだね。", "気持ち悪いよ。" };

        CharacterStatus Player { get { return SystemManager.Instance.m_CharacterStatus; } }

        // Walks up to npc, who likes the player that much, opens the talk menu by the talk button and presses choice n.
        CharacterStatus Talk(string npc, int like, int n)
        {
            CharacterStatus partner = The<CharacterStatus>(npc);
            partner.Likability[Player.ID] = (short)like;
            Type("enter " + npc + " PlayerBoy", "call SystemManager SystemManager OnClickTalk", "run 0.1",
                "call TalkCanvas ButtonSentakuSi OnSentakuPress " + n, "run 0.1");
            return partner;
        }

        static string Said(CharacterStatus who)
        {
            ChatHP_UI ui = SystemManager.Instance.ChatUI.FirstOrDefault(u => u.m_Character == who.gameObject);
            return ui == null ? null : ui.ChatText.text;
        }

        // B7: the talk button shows near an NPC and goes when the player leaves; "hello" greets back by likability; a
        // friend greets with a gesture and both like each other one more.
        [Fact]
        public void HelloAnswersByLikability()
        {
            Start("wsimulator");
            Assert.False(Find("CF2_ButtonTalk").activeSelf);
            CharacterStatus clerk = Talk("Clerk0", 0, 1);
            Assert.True(Find("CF2_ButtonTalk").activeSelf);
            Assert.Equal("Hi.", Said(clerk));
            Assert.False(Find("Canvas/TalkCanvas").activeSelf);
            Assert.True(Find("Canvas/SousaCanvas").activeSelf);
            Talk("Clerk0", -5, 1);
            Assert.Equal("Huh? Who?", Said(clerk));
            Assert.Equal(-5, clerk.Likability[Player.ID]);

            Talk("Clerk0", 10, 1);
            Assert.Equal("你好!", Said(clerk));
            Assert.Equal(11, clerk.Likability[Player.ID]);
            Assert.Equal(1, Player.Likability[clerk.ID]);
            Type("exit Clerk0 PlayerBoy");
            Assert.False(Find("CF2_ButtonTalk").activeSelf);
        }

        // "Talk" offers compliments and insults; a compliment to a plain partner in a fair mood adds 2 both ways, an
        // insult costs 3 and angers.
        [Fact]
        public void ComplimentsAndInsultsChangeLiking()
        {
            Start("wsimulator");
            CharacterStatus clerk = Talk("Clerk0", 20, 6);
            var list = TalkManager.Instance.TalkList;
            Assert.Contains("text = " + list[0], Type("get Canvas/SentakusiCanvas/Sentakusi1/Text Text text"));
            Assert.Equal(2, list.Count(Insults.Contains));
            Type("call SentakusiCanvas ButtonSentakuSi OnSentakuPress " + (list.FindIndex(Compliments.Contains) + 1), "run 0.1");
            Assert.Equal(22, clerk.Likability[Player.ID]);
            Assert.Equal(2, Player.Likability[clerk.ID]);
            Assert.False(SentakuManager.Instance.enabled);

            Talk("Clerk0", 22, 6);
            list = TalkManager.Instance.TalkList;
            Type("call SentakusiCanvas ButtonSentakuSi OnSentakuPress " + (list.FindIndex(Insults.Contains) + 1), "run 0.1");
            Assert.Equal(19, clerk.Likability[Player.ID]);
            Assert.Equal(2, Player.Likability[clerk.ID]);
        }

        // "Give me money": refused below 10 likability (costing 1); a friend gives about mood + likability, capped
        // by its money, and likes the player 1 less.
        [Fact]
        public void AskingForMoneyPaysOnlyAFriend()
        {
            Start("wsimulator");
            CharacterStatus clerk = The<CharacterStatus>("Clerk0");
            clerk.Money = 1000;
            foreach (int like in new[] { 5, 20 })
            {
                clerk.Likability[Player.ID] = (short)like;
                TalkManager.Instance.TalkList = new System.Collections.Generic.List<string> { "お金ちょうだい。" };
                SentakuManager.Instance.ShowSentaku(SentakuManager.Sentaku.Talk1, "", TalkManager.Instance.TalkList.ToArray(), clerk.gameObject);
                Type("run 0.1", "call SentakusiCanvas ButtonSentakuSi OnSentakuPress 1", "run 0.1");
                Assert.Equal(like - 1, clerk.Likability[Player.ID]);
            }
            Assert.Equal("ほらよ。", Said(clerk));
            Assert.Equal(520, Player.Money);
        }

        // "Apologize" raises a negative likability by 10, to zero at most, and the reply tells where it stands then.
        [Fact]
        public void ApologizeRaisesLikingAndTellsWhereItStands()
        {
            Start("wsimulator");
            CharacterStatus clerk = Talk("Clerk0", -50, 4);
            Assert.Equal(-40, clerk.Likability[Player.ID]);
            Assert.Equal("I will never forgive you!", Said(clerk));
            Talk("Clerk0", -5, 4);
            Assert.Equal(0, clerk.Likability[Player.ID]);
            Assert.Equal("Huh!?", Said(clerk));
            Talk("Clerk0", 10, 4);
            Assert.Equal(10, clerk.Likability[Player.ID]);
            Assert.Equal("...?", Said(clerk));
        }

        // "Come on", "wait" and "kiss" need enough likability: a friend follows and waits; only a close one kisses,
        // one without a seat ability too.
        [Fact]
        public void ComeOnWaitAndKissNeedLiking()
        {
            Start("wsimulator");
            CharacterAI ai = The<CharacterAI>("Clerk0");
            CharacterStatus clerk = Talk("Clerk0", 5, 2);
            Assert.Equal("对不起，我现在很忙。", Said(clerk));
            Assert.NotEqual(CharacterAI.MoveMode.Defend, ai.isMoveMode);
            Talk("Clerk0", 20, 2);
            Assert.Equal(CharacterAI.MoveMode.Defend, ai.isMoveMode);
            Talk("Clerk0", 20, 5);
            Assert.Equal("OK.", Said(clerk));
            Assert.NotEqual(CharacterAI.MoveMode.Defend, ai.isMoveMode);
            Assert.False(ai.DefendHuman);

            Talk("Clerk0", 30, 7);
            Assert.Equal("当我们接近的时候...", Said(clerk));
            Talk("Clerk0", 80, 7);
            Assert.Equal("OK.", Said(clerk));
            Assert.Equal(81, clerk.Likability[Player.ID]);
            Object.DestroyImmediate(The<Sit>("Clerk0"));
            Talk("Clerk0", 80, 7);
            Assert.Equal(81, clerk.Likability[Player.ID]);
        }

        // The ninth choice shows only for a partner with an errand: the nurse heals for 3000, refused without it.
        [Fact]
        public void NurseHealsForMoneyOnlyWhenAffordable()
        {
            Start("wsimulator");
            CharacterHealth health = Player.GetComponent<CharacterHealth>();
            health.Damage(60, Vector3.zero, Vector3.zero, 0, null, null);
            Talk("Clerk3", 0, 9);
            Assert.True(Find("OtherButton").activeSelf);
            Assert.Contains("You dont have enough money", SystemManager.Instance.m_MessageText.text);
            Assert.Equal(40f, health.CurrentHealth);

            Player.Money = 5000;
            Talk("Clerk3", 0, 9);
            Assert.Equal(2000, Player.Money);
            Assert.Equal(100f, health.CurrentHealth);
            Talk("Clerk0", 0, 1);
            Assert.False(Find("OtherButton").activeSelf);
        }
        // Greetings: the clerk welcomes the player once (and at most every 10 seconds), again only after the player
        // comes in through the shop door; a partner who dislikes the player sends them away.
        [Fact]
        public void ClerkGreetsOnceUntilThePlayerComesInAgain()
        {
            Start("wsimulator");
            CharacterStatus clerk = The<CharacterStatus>("Clerk0");
            Type("enter Clerk0 PlayerBoy");
            Assert.Equal("いらっしゃいませ！", Said(clerk));
            SystemManager.Instance.ChatUI[0].ChatText.text = "";
            Type("run 11", "enter Clerk0 PlayerBoy");
            Assert.Equal("", Said(clerk));
            Type("enter Shops/Conveni/ShopEnter PlayerBoy", "run 11", "enter Clerk0 PlayerBoy");
            Assert.Equal("いらっしゃいませ！", Said(clerk));

            clerk.Likability[Player.ID] = -1;
            Type("run 11", "enter Clerk0 PlayerBoy");
            Assert.Equal("Get away!", Said(clerk));
        }
    }
}
