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
        // and writes (pencil in hand, note on the desk), then takes the bag back and the props go; the teacher writes
        // the blackboard; a mob's way point event sends it into the school along "SchoolIN1".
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

            // The English teacher walks two writing spots in room 1-1 (x left of -10, ground floor) and writes a line at
            // each; the board's holder goes to that room's blackboard place.
            CharacterAI teacher = The<CharacterAI>("Teacher_Eigo");
            Transform[] spots = { new GameObject("Spot0").transform, new GameObject("Spot1").transform };
            spots[0].position = new Vector3(-12, teacher.transform.position.y, teacher.transform.position.z);
            spots[1].position = spots[0].position + new Vector3(-1, 0, 0);
            teacher.transform.position = spots[0].position + new Vector3(1, 0, 0);
            teacher.GameObjects = new[] { Find("Itagaki_EigoText0"), Find("Itagaki_EigoText1") };
            teacher.PatrolPoint = spots;
            teacher.isPatrolMode = CharacterAI.PatrolMode.Point;
            teacher.Patrol = true;
            teacher.ResetPatrol();
            teacher.ChangeMoveMode(CharacterAI.MoveMode.Itagaki);
            Type("run 6");
            Assert.True(Find("Itagaki_EigoText0").activeSelf && Find("Itagaki_EigoText1").activeSelf);
            Assert.Equal(SchoolItagakiManager.Instance.ItagakiPos[0].localPosition, Find("Itagaki_Eigo").transform.parent.localPosition);

            Type("call MobWalker MobWayPointSearch NextWayPoint", "run 10");
            Assert.Equal(Find("SchoolIN1_1").transform.position, Find("MobWalker").transform.position);
        }
    }
}
