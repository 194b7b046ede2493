using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    public class TownTests : Play
    {
        static SystemManager Sm { get { return SystemManager.Instance; } }

        // The town builds: the made boy is the player, the girl the second playable character, day 0 at 7:00,
        // the managers in place and the first class woken by its schedule.
        [Fact]
        public void TownBuildsWithThePlayerOnDayZero()
        {
            Start("wsimulator", 1f);
            Assert.Same(Find("PlayerBoy"), Sm.m_Character);
            Assert.Equal("Player", Sm.m_Character.tag);
            Assert.Equal(8, Sm.m_CharacterStatus.ID);
            Assert.Same(Find("PlayerGirl"), Sm.ChangeCharacter[1]);
            Assert.Equal(0, Sm.day);
            Assert.InRange(Sm.GameTime, 25200f, 25200f + 61f);
            string managers = Type("list Managers");
            Assert.Contains("Managers/StudentManager", managers);
            Assert.Contains("Managers/SaveGameManager", managers);
            Assert.True(Find("Cast/Student1").activeSelf);
        }

        // B1: the clock runs with the frames, NextTime skips to the next period (after the last one, the first of
        // the next day), midnight rolls the day and the week, and the UFO comes in its window (after 20:00).
        [Fact]
        public void ClockAdvancesSkipsRollsTheDayAndOpensTimeWindows()
        {
            Start("wsimulator");
            float t0 = Sm.GameTime;
            Type("run 5");
            Assert.InRange(Sm.GameTime, t0 + 299f, t0 + 301f);
            Assert.Contains("GameTime = 30600", Type("call SystemManager SystemManager NextTime", "get SystemManager SystemManager GameTime"));

            Sm.GameTime = 71000f;
            Type("run 1");
            Assert.False(UFOManager.Instance.Showed);
            Sm.GameTime = 71990f;
            Type("run 1");
            Assert.True(UFOManager.Instance.Showed);

            Sm.GameTime = 86390f;
            Type("run 1");
            Assert.Equal(1, Sm.day);
            Assert.True(Sm.GameTime < 60f);
            Assert.Equal((1 + Sm.StartWeek) % 7, Sm.week);

            Sm.GameTime = 72500f;
            Sm.NextTime();
            Assert.Equal(2, Sm.day);
            Assert.Equal(25200f, Sm.GameTime);
            Type("run 1");
            Assert.False(UFOManager.Instance.Showed);
        }

        // MoneyAddPay: a payment is taken and shown; another character's money is its own.
        [Fact]
        public void MoneyAddPayTakesFromTheNamedCharacter()
        {
            Start("wsimulator");
            CharacterStatus boy = Sm.m_CharacterStatus;
            Sm.MoneyAddPay(-200, true);
            Assert.Equal(300, boy.Money);
            Assert.Contains("-￥200", Type("get MessageText Text text"));

            Sm.MoneyAddPay(-500, false, Sm.ChangeCharacter[1]);
            Assert.Equal(0, Sm.ChangeCharacter[1].GetComponent<CharacterStatus>().Money);
            Assert.Equal(300, boy.Money);
        }

        // A choice menu (the part-time job offer) acts once: the chosen option pays once, the menu closes and the
        // choice is cleared; cancelling pays nothing.
        [Fact]
        public void ChoiceMenuActsOnce()
        {
            Start("wsimulator");
            GameObject clerk = StudentManager.Instance.Clerks[0];
            SentakuManager.Instance.ShowSentaku(SentakuManager.Sentaku.CarPartTimeJob, "Job?", new[] { "OK", "Cancel" }, clerk);
            Assert.True(Find("Canvas/SentakusiCanvas").activeSelf);
            Assert.True(Sm.isWaitingSentaku);
            Assert.Contains("text = OK", Type("get Canvas/SentakusiCanvas/Sentakusi1/Text Text text"));
            Assert.False(Find("Canvas/SentakusiCanvas/Sentakusi3").activeSelf);

            Type("call SentakusiCanvas ButtonSentakuSi OnSentakuPress 1", "run 1");
            Assert.Equal(2000, Sm.m_CharacterStatus.Money);
            Assert.Equal(-1, Sm.ChoiceSentakusi);
            Assert.False(Sm.isWaitingSentaku);
            Assert.False(Find("Canvas/SentakusiCanvas").activeSelf);
            Assert.False(SentakuManager.Instance.enabled);
            Type("run 1");
            Assert.Equal(2000, Sm.m_CharacterStatus.Money);

            SentakuManager.Instance.ShowSentaku(SentakuManager.Sentaku.CarPartTimeJob, "Job?", new[] { "OK", "Cancel" }, clerk);
            Type("call SentakusiCanvas ButtonSentakuSi OnSentakuPress 0", "run 1");
            Assert.Equal(2000, Sm.m_CharacterStatus.Money);
            Assert.False(Find("Canvas/SentakusiCanvas").activeSelf);
        }
    }
}
