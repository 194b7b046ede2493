using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    public class TrophyTests : Play
    {
        static SystemManager Sm { get { return SystemManager.Instance; } }
        static TrophyManager Tm { get { return TrophyManager.Instance; } }

        static string Row(Trophy.ID id, string child = "")
        {
            return "Canvas/CanvasTrophy/Row" + (int)id + child;
        }

        // A14: a trophy clears once: it is announced, rewarded and saved with the player's status; the trophy list
        // marks it, leaves out "None", hides the secret names and lists the last trophy too.
        [Fact]
        public void MissionClearOnceAnnouncesRewardsSavesAndLists()
        {
            Start("wsimulator", 1f);
            Type("call TrophyManager TrophyManager MissionClear Event_Ga");
            Assert.True(Find("Canvas/CanvasTrophyMessage").activeSelf);
            Assert.Equal("Trophy Event_Ga ] Complete!", The<Text>("Canvas/CanvasTrophyMessage/Text").text);
            Assert.Equal(2500, Sm.m_CharacterStatus.Money);
            Assert.True(ES2.LoadArray<Trophy>("trophys_Slot0")[(int)Trophy.ID.Event_Ga].Clear);
            Assert.Equal(2500, ES2.Load<CharacterStatus>("CharacterStatus8_Slot0").Money);
            Type("call TrophyManager TrophyManager MissionClear Event_Ga", "run 3.5");
            Assert.Equal(2500, Sm.m_CharacterStatus.Money);
            Assert.False(Find("Canvas/CanvasTrophyMessage").activeSelf);

            Type("call ButtonTrophy ButtonSetting OnClickTrophy");
            Assert.True(Find("Canvas/CanvasTrophy").activeSelf);
            Assert.True(Find(Row(Trophy.ID.Event_Ga, "/Clear")).activeSelf);
            Assert.False(Find(Row(Trophy.ID.Event_Gaikotu, "/Clear")).activeSelf);
            Assert.Equal("Event_Ga", The<Text>(Row(Trophy.ID.Event_Ga, "/Name")).text);
            Assert.False(Find(Row(Trophy.ID.None)).activeSelf);
            Assert.Equal(" ? ? ? ", The<Text>(Row(Trophy.ID.GoumonDenkiIsu, "/Name")).text);
            Assert.True(Find(Row(Trophy.ID.Kill_100over)).activeSelf);
            Assert.Equal("Kill_100over", The<Text>(Row(Trophy.ID.Kill_100over, "/Name")).text);
        }

        // The rewards: lessons give intelligence, the fights arm strength, the lost person money; the rides nothing.
        [Fact]
        public void RewardsFollowTheTrophy()
        {
            Start("wsimulator", 1f);
            CharacterStatus me = Sm.m_CharacterStatus;
            float intelligence = me.Intelligence, arm = me.ArmStrength;
            int money = me.Money;
            foreach (Trophy.ID id in new[] { Trophy.ID.Jugyou_Eigo, Trophy.ID.Jugyou_PC, Trophy.ID.Event_Yakuza, Trophy.ID.Event_Zou, Trophy.ID.Event_LostPerson, Trophy.ID.Yuenchi_Teddy })
            {
                Tm.MissionClear(id);
            }
            Assert.Equal(intelligence + 2, me.Intelligence);
            Assert.Equal(arm + 6, me.ArmStrength);
            Assert.Equal(money + 3000, me.Money);
            Assert.False(Tm.MissionCheck(Trophy.ID.Event_Ga));
        }

        // The checks in play: sitting in the ferris wheel clears its ride; lying down with no seat ever taken still
        // checks the areas (the teddy show); the sports car at 230 km/h; the school-roof money. Cleared trophies
        // come back with a loaded game, the car's flag with them.
        [Fact]
        public void PlayChecksClearTrophiesThatALoadGivesBack()
        {
            Start("wsimulator", 1f);
            Sm.m_Character.transform.position = new Vector3(-100, 0, -60);
            Engine.Run(0.1f);
            Tm.SitAreaCheckAll(null);
            Assert.True(Tm.MissionCheck(Trophy.ID.Yuenchi_Teddy));

            var sit = Sm.m_Character.GetComponent<Opsive.ThirdPersonController.Abilities.Sit>();
            Sm.m_Character.transform.position = new Vector3(-141, 10, -121);
            Engine.Run(0.1f);
            sit.SetSitObject(The<Opsive.ThirdPersonController.SitObject>("KanransyaGondola"));
            sit.StartAbility();
            Engine.Run(1f);
            Assert.True(Tm.MissionCheck(Trophy.ID.Yuenchi_Kanransya));
            Assert.False(Tm.MissionCheck(Trophy.ID.Yuenchi_SwanBoat));

            Sm.isSportsCar = true;
            Sm.m_Vehicle = The<EVP.VehicleController>("Car_SportsCar1");
            Sm.ShowCarSpeed(true);
            Sm.m_Vehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 60f);
            Engine.Run(0.1f);
            Assert.False(Tm.MissionCheck(Trophy.ID.Car230kmh));
            Sm.m_Vehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 64f);
            Engine.Run(0.1f);
            Assert.True(Tm.MissionCheck(Trophy.ID.Car230kmh));

            Type("enter HiddenMoneyTrigger PlayerBoy");
            Assert.True(Tm.MissionCheck(Trophy.ID.CarSchoolRoof));

            Engine.Reset();
            Player.Scenes.Load("wsimulator");
            LoadGameManager.Instance.LoadFlag = true;
            Engine.Run(1f);
            Assert.True(Tm.MissionCheck(Trophy.ID.Yuenchi_Kanransya));
            Assert.True(Tm.MissionCheck(Trophy.ID.CarSchoolRoof));
            Assert.False(Tm.MissionCheck(Trophy.ID.Yuenchi_SwanBoat));
            Assert.True(Sm.TrophyCar230Clear);
        }
    }
}
