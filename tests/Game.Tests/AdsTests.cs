using System.Reflection;
using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    public class AdsTests : Flow
    {
        static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        // A18: the video window before a new game asks the host for an interstitial and a splash and plays the reward
        // movie; the host shows nothing and nothing is granted, and the new game starts as without the window, where
        // the town's control rig dismisses the splash.
        [Fact]
        public void AdWindowBeforeANewGameReachesTheHostAndStartsTheGame()
        {
            Start("Title", 0.2f);
            Assert.Equal(100, AMenu.ads_ctr);
            Console("call ButtonSetting ButtonSetting Button_ShowCanvasVideoAd 0");
            Assert.True(CanvasPlayVideoAd.Instance.gameObject.activeSelf);

            string printed = Console("call ButtonPlayAds ButtonSetting Button_PlayAdsWindowOnStart");
            Assert.True(Field<bool>(AMenu.mInstance, "need_dismiss_splash"));
            Assert.DoesNotContain("postShowInter", printed);
            Assert.Contains("Adfuri 動画リワード再生", printed);
            Assert.DoesNotContain("playMovieReward", printed);

            Console("run 3");
            Assert.Equal("Boku(Player(Clone)", SystemManager.Instance.m_Character.name);
            Assert.False(LoadGameManager.Instance.LoadFlag);
            Assert.False(Field<bool>(AMenu.mInstance, "need_dismiss_splash"));
        }

        // A18: the host's ad counter 0 or 1 puts the game in review mode, which hides the listed costumes of the making;
        // another counter leaves them; the version text and link buttons go in any mode.
        [Fact]
        public void ReviewModeFromTheHostCounterHidesTheListedButtons()
        {
            const string costume = "Canvas/Scroll View Cloth (Girl)/Viewport/Content/Button (2)";
            foreach (int counter in new[] { 0, 1, 2 })
            {
                Engine.Reset();
                gamelib.GameApi.AdsCounter = counter;
                Start("CharaMake", 1.5f);
                Assert.Equal(counter < 2, AMenu.mInstance.IsReview());
                Assert.Equal(counter >= 2, Find(costume).activeSelf);
                Assert.True(Find("Canvas/Scroll View Cloth (Girl)/Viewport/Content/Button (4)").activeSelf);
            }
            Engine.Reset();
            Start("Title", 1.5f);
            Assert.False(Find("Canvas/VerText").activeSelf);
        }

        // A18: the banner switch asks the host to show the banner on the making (hide False) and to hide it when the
        // made characters leave for the town (hide True).
        [Fact]
        public void BannerShowsOnTheMakingAndHidesOnTheStart()
        {
            Start("CharaMake", 0.2f);
            Assert.Contains("triggerBanner False", Console("call AdmobManager AdmobManager AdmobBannerShow"));
            Assert.Contains("triggerBanner True", Console("call ButtonSetting ButtonSetting ButtonStartFromCharaMake"));
        }

        // A18: the shop's part-time job pays its 1500 though no movie is ready to play; the movie's end (reported by the
        // test, as the SDK would) pays nothing more, and the job refused pays nothing.
        [Fact]
        public void PartTimeJobPaysWhetherOrNotAMovieIsWatched()
        {
            Start("wsimulator", 0.5f);
            CharacterStatus player = SystemManager.Instance.m_Character.GetComponent<CharacterStatus>();
            GameObject clerk = Find("PlayerGirl");
            int money = player.Money;
            SentakuManager.Instance.ShowSentaku(SentakuManager.Sentaku.CarPartTimeJob, "job", new[] { "OK", "Cancel" }, clerk);
            string printed = Console("call SentakusiCanvas ButtonSentakuSi OnSentakuPress 1", "run 0.1");
            Assert.Equal(money + 1500, player.Money);
            Assert.DoesNotContain("playMovieReward", printed);

            The<AdfurikunMovieRewardUtility>("AdfurikunMovieRewardUtility").onFinishPlaying("test", "test");
            Assert.Equal(money + 1500, player.Money);

            SentakuManager.Instance.ShowSentaku(SentakuManager.Sentaku.CarPartTimeJob, "job", new[] { "OK", "Cancel" }, clerk);
            Console("call SentakusiCanvas ButtonSentakuSi OnSentakuPress 2", "run 0.1");
            Assert.Equal(money + 1500, player.Money);
        }

        // A18: respawning by video asks the host for a video, which is never watched: nothing closes or respawns.
        [Fact]
        public void RespawnByVideoWaitsForAWatchedVideo()
        {
            Start("wsimulator", 0.5f);
            Assert.Contains("postShowVedio", Console("call ButtonMenu ButtonSetting ButtonPlayMovieAndRespawn", "run 0.5"));
            Assert.True(Find("Canvas").activeSelf);
            Assert.NotNull(Field<System.Action<bool>>(AMenu.mInstance, "callAction"));
        }
    }
}
