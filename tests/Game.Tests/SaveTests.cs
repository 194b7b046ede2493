using System.Linq;
using Opsive.ThirdPersonController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    public class SaveTests : Play
    {
        static SystemManager Sm { get { return SystemManager.Instance; } }
        static SaveGameManager Save { get { return SaveGameManager.Instance; } }

        public SaveTests()
        {
            SystemManager.DisplayDistance = 140f;
        }

        // The title's new game or load, through LoadGameLaunch and Launch, into the town.
        void FromTitle(string button)
        {
            Start("Title");
            Type("call ButtonSetting ButtonSetting " + button, "run 6");
            Assert.NotNull(Sm);
        }

        // As a restart of the player: nothing kept in memory, only the save folder.
        void Restart()
        {
            Engine.Reset();
            SystemManager.DisplayDistance = 140f;
        }

        string Enter(string obj)
        {
            return Type("enter " + obj + " " + Path(Sm.m_Character));
        }

        static string Message()
        {
            return The<Text>("Canvas/CanvasSystemMassage/Text").text;
        }

        // A6: the save button shows "セーブ中", then "セーブ完了", and writes every key of the slot.
        [Fact]
        public void SaveButtonShowsBothMessagesAndWritesEveryKey()
        {
            Start("wsimulator", 1f);
            Type("call ButtonSave ButtonSetting ButtonSave1Game");
            Assert.Equal("セーブ中", Message());
            Type("run 0.1");
            Assert.Equal("セーブ完了", Message());
            Type("run 1.5");
            Assert.False(Find("Canvas/CanvasSystemMassage").activeSelf);

            foreach (string key in new[]
            {
                "Saved", "SavedStatus_Slot0", "CharacterStatus8_Slot0", "CharacterStatus_items8_Slot0", "CharacterStatus48_Slot0",
                "CharacterStatus_items48_Slot0", "MoneyFlag_Slot0", "IGetFlag_Slot0", "trophys_Slot0", "HasAssaultRifle_Chara0_Slot0",
                "HasPistol_Chara0_Slot0", "HasKatana_Chara0_Slot0", "HasShotGun_Chara0_Slot0", "HasSniperRifle_Chara0_Slot0",
                "HasRocketLauncher_Chara0_Slot0", "DisplayDistance_Slot0", "NumberOfStudents_Slot0", "CF2_LookJoyStickON_Slot0",
                "Unlock_Chara_Slot0", "day_Slot0"
            })
            {
                Assert.True(ES2.Exists(key), key);
            }
            Assert.Equal(new[] { true, false }, ES2.LoadArray<bool>("Saved"));
            Assert.Contains(8, ES2.LoadArray<int>("SavedStatus_Slot0"));
            Assert.Equal(-1, ES2.Load<int>("HasPistol_Chara0_Slot0"));
        }

        // A5 with B10 and B15: what is saved in the town comes back after a restart and a load from the title:
        // the player's money and items, a student's and a teacher's liking, taken pickups and hidden money, trophies, weapons, day,
        // view distance and student count.
        [Fact]
        public void LoadFromTheTitleGivesBackTheSavedTown()
        {
            Start("Title");
            Type("call ButtonSetting ButtonSetting ButtonStart", "run 1");
            int id = Sm.m_CharacterStatus.ID;
            Sm.m_CharacterStatus.Name = "デバッグモード";
            Type("run 3");
            Enter("WeaponTest");
            Enter("Money500");
            Enter("PickupOnigiri");
            Enter("HiddenMoneyTrigger");
            Enter("HiddenMoney3000");
            The<CharacterStatus>("Cast/Student1").AddLike(id, 30);
            The<CharacterStatus>("Cast/Teacher_Kokugo").AddLike(id, -20);
            Sm.day = 3;
            Type("call ButtonFarAway ButtonSetting OnClick_FarAway", "call ButtonStudentsMinus ButtonSetting OnClick_StudentsMinus");
            Type("call ButtonSave ButtonSetting ButtonSave1Game", "run 0.5");

            Restart();
            FromTitle("ButtonLoad1GameOnTitle");
            CharacterStatus player = Sm.m_CharacterStatus;
            Assert.Equal(500 + 500 + 3000, player.Money);
            Assert.Equal(new[] { "Onigiri" }, player.items.Select(i => i.Name));
            // Made again from the town's onigiri (ItemManager.itemsubs, the shop's), with its price and recovery.
            Assert.Equal((150, 20, ItemSub.Type.Eat), (player.items[0].value, player.items[0].Recovery, player.items[0].type));
            Assert.Equal(30, The<CharacterStatus>("Cast/Student1").Likability[id]);
            Assert.Equal(-20, The<CharacterStatus>("Cast/Teacher_Kokugo").Likability[id]);
            Assert.False(Find("Pickups/Money500").activeSelf);
            Assert.True(Find("Pickups/Money1000").activeSelf);
            Assert.False(Find("Pickups/PickupOnigiri").activeSelf);
            Enter("HiddenMoneyTrigger");
            Assert.False(Find("Pickups/HiddenMoney/HiddenMoney3000").activeSelf);
            Assert.True(TrophyManager.Instance.MissionCheck(Trophy.ID.CarSchoolRoof));
            Assert.Equal(3, Sm.day);
            Assert.Equal(210f, SystemManager.DisplayDistance);
            Assert.Equal(StudentManager.HowMany.Normal, StudentManager.Instance.NumberOfStudents);
            Inventory inv = Sm.m_Character.GetComponent<Inventory>();
            Assert.Equal(1, inv.GetItemCount(WeaponManager.Instance.Pistol));
            Assert.Equal(1, inv.GetItemCount(WeaponManager.Instance.Katana));
            Assert.Equal(1, Save.HasRocketLauncher[0]);
            Assert.Equal(-1, Save.HasPistol[1]);
        }

        // A5: a switchable character never saved (not on the save's waiting list) keeps the items it carries.
        [Fact]
        public void LoadKeepsTheItemsOfASwitchableCharacterNeverSaved()
        {
            Start("wsimulator", 1f);
            Type("call ButtonSave ButtonSetting ButtonSave1Game", "run 0.5");

            Restart();
            Player.Scenes.Load("wsimulator");
            Sm.ChangeCharacter[2] = Find("Teacher_Eigo");
            LoadGameManager.Instance.LoadFlag = true;
            Engine.Run(1f);
            Assert.Equal(new[] { "Rice ball" }, The<CharacterStatus>("Teacher_Eigo").items.Select(i => i.Name));
        }

        // A new game after a save starts from the defaults but keeps the system settings; the slot chosen on the
        // title is the one saved and loaded.
        [Fact]
        public void NewGameKeepsOnlySystemSettingsAndTheTitleSlotIsUsed()
        {
            Start("wsimulator", 1f);
            Sm.m_CharacterStatus.Money = 9999;
            Sm.day = 5;
            Save.Unlock_Chara[2] = true;
            Type("call ButtonFarAway ButtonSetting OnClick_FarAway", "call ButtonSave ButtonSetting ButtonSave1Game", "run 0.5");

            Restart();
            FromTitle("ButtonStart");
            Assert.Equal(500, Sm.m_CharacterStatus.Money);
            Assert.Equal(0, Sm.day);
            Assert.True(Save.Unlock_Chara[2]);
            Assert.Equal(210f, SystemManager.DisplayDistance);

            Restart();
            Player.Scenes.Load("wsimulator");
            LoadGameManager.Instance.LoadSlot = 1;
            LoadGameManager.Instance.LoadFlag = true;
            Engine.Run(1f);
            Assert.Equal(1, Save.Slot);
            Assert.Equal(500, Sm.m_CharacterStatus.Money);
            Type("call ButtonSave ButtonSetting ButtonSave1Game", "run 0.5");
            Assert.Equal(new[] { true, true }, ES2.LoadArray<bool>("Saved"));
            Assert.True(ES2.Exists("CharacterStatus8_Slot1"));
        }

        // B10: money and items go to the player alone, once; a free item says so, a priced one is paid for; hidden
        // money shows once, and the car-only pile only for a car being driven.
        [Fact]
        public void PickupsGoToThePlayerOnceAndPricedOnesArePaid()
        {
            Start("wsimulator", 1f);
            CharacterStatus player = Sm.m_CharacterStatus;
            Type("enter Money1000 Cast/Student1");
            Assert.True(Find("Pickups/Money1000").activeSelf);
            Enter("Money1000");
            Assert.Equal(1500, player.Money);
            Assert.False(Find("Pickups/Money1000").activeSelf);

            Enter("PickupJuice");
            Assert.EndsWith("You got Juice.", Sm.m_MessageText.text);
            Enter("PickupMagazine");
            Assert.Equal(1200, player.Money);
            Enter("PickupJuice");
            Assert.Equal(new[] { "Juice", "Magazine" }, player.items.Select(i => i.Name));

            Enter("HiddenMoneyTrigger");
            Assert.True(Find("Pickups/HiddenMoney").activeSelf);
            Find("Pickups/HiddenMoney").SetActive(false);
            Enter("HiddenMoneyTrigger");
            Assert.False(Find("Pickups/HiddenMoney").activeSelf);

            GameObject car = new GameObject("TestCar");
            car.tag = "Car";
            car.AddComponent<BoxCollider>();
            Enter("SchoolRoofMoneyTrigger");
            Type("enter SchoolRoofMoneyTrigger TestCar");
            Assert.False(Find("Pickups/SchoolRoofMoney").activeSelf);
            Sm.DriveModeNow = true;
            Type("enter SchoolRoofMoneyTrigger TestCar");
            Assert.True(Find("Pickups/SchoolRoofMoney").activeSelf);
        }

        // B15: the debug kit shows only for the player named "デバッグモード"; the weapons the player holds are
        // saved under its character number, and a character without them gets none back.
        [Fact]
        public void DebugKitOnlyForTheDebugNameAndWeaponsSavedPerCharacter()
        {
            Start("wsimulator", 3.5f);
            Assert.False(Find("Managers/WeaponTest").activeSelf);

            Restart();
            Start("wsimulator", 0.1f);
            Sm.m_CharacterStatus.Name = "デバッグモード";
            Type("run 3.5");
            Assert.True(Find("Managers/WeaponTest").activeSelf);
            Enter("WeaponTest");
            Type("call ButtonSave ButtonSetting ButtonSave1Game", "run 0.5");
            Assert.Equal(1, ES2.Load<int>("HasShotGun_Chara0_Slot0"));
            Assert.True(Save.EquipShotGun[0]);
            Assert.False(ES2.Exists("HasShotGun_Chara1_Slot0"));

            Restart();
            FromTitle("ButtonLoad1GameOnTitle");
            Assert.Equal(1, Sm.ChangeCharacter[0].GetComponent<Inventory>().GetItemCount(WeaponManager.Instance.Shotgun));
            Assert.Equal(0, Sm.ChangeCharacter[1].GetComponent<Inventory>().GetItemCount(WeaponManager.Instance.Shotgun));
        }
    }
}
