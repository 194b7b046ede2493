using Opsive.ThirdPersonController;
using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    // The school day's props: the bag, the desk objects, the blackboards and the mob's way points.
    public class SchoolTests : Play
    {
        // B2: on the way to school there is no seat to put the bag by; seated in class, a student puts it by the seat
        // and writes (pencil in hand, note on the desk), then takes the bag back and the props go; the teacher on his
        // timetable writes the blackboard, wiped at noon; a mob's way point event sends it into the school along
        // "SchoolIN1".
        [Fact]
        public void ClassPutsBagDownWritesNotesAndBoardAndMobWalksIn()
        {
            Start("wsimulator", 1f);
            CharacterAI one = The<CharacterAI>("Student1");
            Transform bag = one.GetComponentInChildren<Kaban>().transform, chest = bag.parent;
            one.ActionCheck(CharacterAI.ActionMode.KabanOku, true);
            Assert.Equal(chest, bag.parent);

            Type("call ButtonNextTime ButtonSetting OnClickNextTime", "run 5");
            SitObject seat = one.m_SittingSeat;
            Assert.NotNull(seat);

            one.isActionMode = CharacterAI.ActionMode.KabanOku;
            Type("run 0.1");
            Assert.Equal(seat.transform, bag.parent);

            one.isActionMode = CharacterAI.ActionMode.SitNote;
            Type("run 0.1");
            Assert.Equal(2, one.WillDestoryObj.Count);
            Assert.Equal(one.GetComponent<CharacterStatus>().HandRtrm, one.WillDestoryObj[0].transform.parent);
            Assert.Equal(seat.transform, one.WillDestoryObj[1].transform.parent);
            Assert.StartsWith("Note", one.WillDestoryObj[1].name);

            one.isActionMode = CharacterAI.ActionMode.KabanToru;
            Type("run 0.1");
            Assert.Equal(chest, bag.parent);
            GameObject note = one.WillDestoryObj[1];
            one.WillDestroyObjReset();
            Type("run 0.1");
            Assert.Empty(one.WillDestoryObj);
            Assert.False(note != null && note.activeSelf);

            // At 8:30 the English teacher's timetable has him teach class 1-1: a line written at each of two spots in
            // room 1-1, the boards' holder at that room's blackboard place; at 12:00 the boards are wiped.
            CharacterAI teacher = The<CharacterAI>("Teacher_Eigo");
            Assert.Equal("Teach1_1", teacher.AItitle);
            Type("run 6");
            Assert.True(Find("Itagaki_EigoText0").activeSelf && Find("Itagaki_EigoText1").activeSelf);
            Assert.Equal(SchoolItagakiManager.Instance.ItagakiPos[0].localPosition, Find("Itagaki").transform.localPosition);
            Type("call ButtonNextTime ButtonSetting OnClickNextTime", "run 3.5");
            Assert.False(Find("Itagaki_EigoText0").activeSelf || Find("Itagaki_EigoText1").activeSelf);

            Type("call MobWalker MobWayPointSearch NextWayPoint", "run 10");
            Assert.Equal(Find("SchoolIN1_1").transform.position, Find("MobWalker").transform.position);
        }
    }
}
