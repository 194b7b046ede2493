using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    public class CharaMakeTests : Flow
    {
        const string Buttons = "call ButtonSetting ButtonSetting ";

        static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        static CharaMakeManager Maker
        {
            get { return CharaMakeManager.Instance; }
        }

        static GameObject Worn(int chara)
        {
            return Field<GameObject[,]>(Maker, "ClothingI")[chara, Maker.ClothNum[chara]];
        }

        // A7: the girl's costume, hair, accessory with their colours, eyes, face and name are saved on the way back to
        // the title and come back, each colour in its own table, when the making is opened again.
        [Fact]
        public void CharaMakingIsSavedAndComesBack()
        {
            Start("Title", 0.2f);
            Console(Buttons + "ButtonAvator", "run 1",
                Buttons + "ButtonShowUnlockCloth 1", Buttons + "ButtonChangeColor 14",
                Buttons + "ButtonChangeHair", Buttons + "ButtonShowUnlockHair 1", Buttons + "ButtonChangeColor 23",
                Buttons + "ButtonChangeAcce", Buttons + "ButtonChangeHairAcce 2", Buttons + "ButtonChangeColor 33",
                Buttons + "ButtonChangeEye", Buttons + "ButtonChangeEyeMate 4", Buttons + "ButtonChangeFace",
                "call CharaMakeManager CharaMakeManager SetName Hanako",
                Buttons + "ButtonTitleOnCharaMake", "run 2.5");
            Assert.NotNull(Find("TitleManager"));
            Assert.True(CharaMakeManager.Instance == null);

            Console(Buttons + "ButtonAvator", "run 1");
            Assert.Equal(1, Maker.CharaNum);
            Assert.Equal("MobGirlGymCloth(Make(Clone)", Worn(1).name);
            Assert.Equal(14, Maker.ClothMateColorGirl[1, 0]);
            Assert.Equal(-1, Maker.ClothMateColorGirl[0, 0]);
            Assert.Equal(23, Field<int[]>(Maker, "HairColor")[1]);
            Assert.Equal(33, Maker.AcceMateColor[2, 0]);
            Assert.Equal(-1, Maker.AcceMateColor[0, 0]);
            Assert.Equal(4, Field<int[]>(Maker, "EyeColorNum")[1]);
            Transform face = Face(Worn(1));
            Assert.Same(Field<GameObject[,]>(Maker, "FaceI")[1, 1].transform, face);
            Assert.NotNull(face.Find("HairGirl1(Clone)"));
            Assert.NotNull(face.Find("Acce_CatEar(Clone)"));
            Assert.Equal(Maker.GetChangeColor(23), Maker.Hair[1].List[1].GetComponent<MaterialChangeColorInfo>().m_mate[0].color);
            Assert.Equal("Hanako", Maker.Cname[1]);
            Assert.True(Maker.CnameChange[1]);
        }

        // A7 rules: a hero costume takes no hair, glasses or accessory ("Can not equip"), the red tracksuit no
        // accessory; special costumes show their abilities.
        [Fact]
        public void CostumesRefuseWhatTheyCannotWearAndShowTheirAbilities()
        {
            Start("CharaMake", 0.2f);
            Console(Buttons + "ButtonChangeCloth 6", Buttons + "ButtonShowUnlockHair 1", Buttons + "ButtonShowUnlockGlasses 0");
            Assert.Equal(0, Field<int[]>(Maker, "HairNum")[1]);
            Assert.Equal("Can not equip", CanvasSystemMassageManager.Instance.textMes.text);
            Assert.True(CanvasSystemMassageManager.Instance.gameObject.activeSelf);
            Assert.True(CharaMakeCanvasManager.Instance.Setumei_AttackPower.activeSelf);

            Console(Buttons + "ButtonChangeCloth 3", Buttons + "ButtonShowUnlockAcce 0", Buttons + "ButtonShowUnlockHair 1");
            Assert.Equal(1, Field<int[]>(Maker, "HairNum")[1]);
            Assert.False(CharaMakeCanvasManager.Instance.Setumei_AttackPower.activeSelf);

            Console(Buttons + "ButtonChangeCloth 7");
            Assert.True(CharaMakeCanvasManager.Instance.Setumei_SpecialAttack.activeSelf);
            Assert.True(CharaMakeCanvasManager.Instance.Setumei_NoWeapons.activeSelf);
            Console(Buttons + "ButtonChangeGender", Buttons + "ButtonChangeCloth 12");
            Assert.Equal("taxido_otoko(Make(Clone)", Worn(0).name);
            Assert.True(CharaMakeCanvasManager.Instance.Setumei_PistolUp.activeSelf);
            Assert.False(CharaMakeCanvasManager.Instance.Setumei_SpecialAttack.activeSelf);
        }

        // A7 rules: a colour goes to the material being edited (first or second of the uniform) and to the part whose
        // list is open; the gender switch shows the other avatar and keeps each one's choices; the face list wraps;
        // glasses number 0 takes the glasses off.
        [Fact]
        public void ColoursGoToTheEditedPartAndEachAvatarKeepsItsChoices()
        {
            Start("CharaMake", 0.2f);
            Console(Buttons + "ButtonChangeColor 14", Buttons + "ButtonChangeEditingMaterial 1", Buttons + "ButtonChangeColor 64");
            Assert.Equal(14, Maker.ClothMateColorGirl[0, 0]);
            Assert.Equal(64, Maker.ClothMateColorGirl[0, 1]);
            Assert.Equal(Maker.GetChangeColor(64), Worn(1).GetComponent<MaterialChangeColorInfo>().m_mate[1].color);

            Console(Buttons + "ButtonChangeGlasses", Buttons + "ButtonChangeGlasses 1", Buttons + "ButtonChangeColor 45");
            Assert.Equal(45, Maker.GlassMateColor[1, 0]);
            Assert.Equal(14, Maker.ClothMateColorGirl[0, 0]);
            GameObject glasses = Face(Worn(1)).Find("Glasses_Maru(Clone)").gameObject;
            Console(Buttons + "ButtonChangeGlasses 0");
            Assert.False(glasses.activeSelf);
            Assert.Equal(0, Field<int[]>(Maker, "GlassesNum")[1]);

            Console(Buttons + "ButtonChangeGender", Buttons + "ButtonChangeFace", Buttons + "ButtonChangeFace");
            Assert.Equal(0, Maker.CharaNum);
            Assert.Equal(0, Field<int[]>(Maker, "FaceNum")[0]);
            Assert.True(Worn(0).activeSelf);
            Assert.False(Worn(1).activeSelf);
            Console(Buttons + "ButtonChangeGender");
            Assert.True(Worn(1).activeSelf);
            Assert.Equal(64, Maker.ClothMateColorGirl[0, 1]);
        }

        // A8: every unlock path of the making (the item lists and the video window) reaches the ad host, which answers
        // unpaid: the items stay locked and unworn, the marks stay on, nothing is saved.
        [Fact]
        public void LockedItemsStayLockedThroughEveryUnlockPath()
        {
            Start("CharaMake", 0.2f);
            string printed = Console(Buttons + "ButtonShowUnlockCloth 2",
                Buttons + "ButtonChangeHair", Buttons + "ButtonShowUnlockHair 2",
                Buttons + "ButtonChangeGlasses", Buttons + "ButtonShowUnlockGlasses 1",
                Buttons + "ButtonChangeAcce", Buttons + "ButtonShowUnlockAcce 1",
                "call ButtonUnlock ButtonSetting ButtonUnlock", "run 1");
            foreach (string item in new[] { "clothing-2", "hair-2", "glasses-1", "acce-1" }) Assert.Contains("postShowChooseMessage \"", printed.Substring(0, printed.IndexOf(item)));
            Assert.Contains("postShowVideoMessage", printed);

            Assert.True(Maker.GetisLockCloth(2) && Maker.GetisLockHair(2) && Maker.GetisLockGlasses(1) && Maker.GetisLockAcce(1));
            Assert.Equal(0, Maker.ClothNum[1]);
            Assert.Equal(0, Field<int[]>(Maker, "HairNum")[1]);
            Assert.Equal(0, Field<int[]>(Maker, "GlassesNum")[1]);
            Assert.Equal(0, Field<int[]>(Maker, "HairAcceNum")[1]);
            Assert.False(ES2.Exists("LockClothingGirl"));
            Assert.True(Find("Canvas/Scroll View Acce/Viewport/Content/Button (1)/PlayMark").activeSelf);
            Assert.False(Find("Canvas/Scroll View Acce/Viewport/Content/Button (0)/PlayMark").activeSelf);
        }

        // A8 with a watched ad (reported by the test, as the host would): the item is unlocked, worn, its mark hidden and the lock saved; the host's
        // relock locks it again and saves; a relock string without "type-number" is refused, an unknown type ignored.
        [Fact]
        public void WatchedUnlockIsSavedAndTheHostsRelockLocksAgain()
        {
            Start("CharaMake", 0.2f);
            Assert.Contains("saveUnlockItem clothing-2", Console(Buttons + "ButtonShowUnlockCloth 2", "call AMenu AMenu onRewardSuccess"));
            Assert.Equal(2, Maker.ClothNum[1]);
            Assert.False(ES2.LoadArray<bool>("LockClothingGirl")[2]);
            GameObject mark = Find("Canvas/Scroll View Cloth (Girl)/Viewport/Content/Button (2)/PlayMark");
            Assert.False(mark.activeSelf);

            Console("call ButtonUnlock ButtonSetting ButtonUnlock");
            Assert.False(Find("CanvasPlayMovieUnlock").activeSelf);

            AMenu.mInstance.relockItem("clothing-2");
            Assert.True(Maker.GetisLockCloth(2));
            Assert.True(ES2.LoadArray<bool>("LockClothingGirl")[2]);
            Assert.True(mark.activeSelf);
            AMenu.mInstance.relockItem("hair-1");
            Assert.True(ES2.LoadArray<bool>("LockHairGirl")[1]);
            Assert.False(ES2.LoadArray<bool>("LockHairBoy")[1]);
            Assert.Throws<IndexOutOfRangeException>(() => AMenu.mInstance.relockItem("clothing"));
            Assert.Throws<FormatException>(() => AMenu.mInstance.relockItem("acce-x"));
            AMenu.mInstance.relockItem("shoes-1");
            Assert.False(Maker.GetisLockCloth(1));
        }

        // A12: the menu switches the player to an unlocked character; a locked one goes to the unlock offer, which the
        // unpaid host leaves locked, and the player stays.
        [Fact]
        public void SwitchesOnlyToAnUnlockedCharacter()
        {
            Start("wsimulator", 0.5f);
            SystemManager sm = SystemManager.Instance;
            GameObject boy = Find("PlayerBoy"), girl = Find("PlayerGirl");
            Console("call ButtonMenu ButtonSetting ButtonShowUnlockCharaChange 1");
            Assert.Same(girl, sm.m_Character);
            Assert.Equal(1, sm.m_CharaNum);
            Assert.Equal("Player", girl.tag);
            Assert.Equal("Character 1", boy.tag);

            Assert.Contains("chara-2", Console("call ButtonMenu ButtonSetting ButtonShowUnlockCharaChange 2"));
            Assert.Same(girl, sm.m_Character);
            Assert.False(SaveGameManager.Instance.Unlock_Chara[2]);

            Console("call ButtonMenu ButtonSetting ButtonShowUnlockCharaChange 0");
            Assert.Same(boy, sm.m_Character);
        }

        // A8 for characters with a watched ad (reported by the test, as the host would): the unlock is saved and its mark hidden; the host's
        // relock "chara-n" locks it again and saves.
        [Fact]
        public void CharacterUnlockIsSavedAndRelocked()
        {
            Start("wsimulator", 0.5f);
            string key = "Unlock_Chara" + SaveGameManager.Instance.SlotStr();
            Console("call ButtonMenu ButtonSetting ButtonShowUnlockCharaChange 2", "call AMenu AMenu onRewardSuccess");
            Assert.True(ES2.LoadArray<bool>(key)[2]);
            Assert.False(Find("AdsMark_Child").transform.Find("PlayMark").gameObject.activeSelf);
            Assert.True(Find("AdsMark_Cat").transform.Find("PlayMark").gameObject.activeSelf);

            AMenu.mInstance.relockItem("chara-2");
            Assert.False(SaveGameManager.Instance.Unlock_Chara[2]);
            Assert.False(ES2.LoadArray<bool>(key)[2]);
        }
    }
}
