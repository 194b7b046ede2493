using System.Reflection;
using Opsive.ThirdPersonController;
using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    // Town life: what follows the clock, the schedules, the wake-up list, NPC reactions, clothes and status.
    public class LifeTests : Play
    {
        static string Bgm()
        {
            AudioSource source = (AudioSource)typeof(SoundManager).GetField("bgmSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SoundManager.Instance);
            return source.clip == null ? null : source.clip.name;
        }

        // B1: skipping time turns the light to evening and night and the music to the night tune, and makes every
        // NPC take up what its timetable says for the new time (each clears its own flag in its turn).
        [Fact]
        public void LightMusicAndNpcsFollowTheClock()
        {
            Start("wsimulator");
            SystemManager sm = SystemManager.Instance;
            Light light = The<Light>("Directional Light");
            Assert.Equal(sm.LightColors[0], light.color);
            Assert.Equal("bgm_main", Bgm());

            while (sm.GameTime < 63000f) Type("call ButtonNextTime ButtonSetting OnClickNextTime");
            Assert.Equal(sm.LightColors[1], light.color);
            Assert.Equal(sm.LightIntensitys[1], light.intensity);
            Assert.Equal("bgm_main", Bgm());
            int teacher = The<CharacterStatus>("Teacher_Kokugo").ID;
            Assert.True(sm.AItimeUpdate[teacher]);

            Type("run 3.5");
            Assert.False(sm.AItimeUpdate[teacher]);
            Assert.True(sm.AItimeUpdate[150]);

            while (sm.GameTime < 72000f) Type("call ButtonNextTime ButtonSetting OnClickNextTime");
            Assert.Equal(sm.LightColors[2], light.color);
            Assert.Equal("bgm_night", Bgm());
            Type("call ButtonNextTime ButtonSetting OnClickNextTime");
            Assert.Equal(1, sm.day);
            Assert.Equal(sm.LightColors[0], light.color);
            Assert.Equal("bgm_main", Bgm());
        }

        // B2: class 1-1 walks its timetable: to the school gate in the morning, each to its own classroom seat at
        // 8:30 (ChairManager by ID), home after school.
        [Fact]
        public void StudentsWalkToSchoolSitInClassAndGoHome()
        {
            Start("wsimulator", 1f);
            CharacterAI girl = The<CharacterAI>("Student1"), boy = The<CharacterAI>("Student9");
            Assert.Equal("GotoSchool", boy.AItitle);
            Assert.Equal(Find("SchoolGatePoint").transform.position, boy.transform.position);

            Type("call ButtonNextTime ButtonSetting OnClickNextTime", "run 5");
            Assert.Equal("Class1_1_Classroom", boy.AItitle);
            Assert.Equal(ChairManager.Instance.IDCheck(9, CharacterAI.Room.Classroom), boy.m_SittingSeat);
            Assert.Equal(Find("ClassroomChair1").GetComponent<SitObject>(), girl.m_SittingSeat);
            Assert.True(boy.m_Sit.IsActive);
            Assert.True(girl.m_Sit.IsActive);
            Assert.False(boy.m_SittingSeat.CanSit());

            for (int i = 0; i < 3; i++) Type("call ButtonNextTime ButtonSetting OnClickNextTime", "run 3.5");
            Assert.Equal("GotoHome", girl.AItitle);
            Assert.False(girl.m_Sit.IsActive);
            Type("run 20");
            Assert.True(Vector3.Distance(Find("Student1Home").transform.position, girl.transform.position) < 1.5f);
        }

        // B2 rule: after school a student in a club goes to its place (the book club's library) and home at its end;
        // one without a club goes straight home.
        [Fact]
        public void ClubMemberGoesToTheClubAfterSchoolThenHome()
        {
            Start("wsimulator", 1f);
            CharacterAI one = The<CharacterAI>("Student9"), two = The<CharacterAI>("Student1");
            SystemManager.Instance.GameTime = 15.5f * 3600;
            Type("run 3.5");
            Assert.Equal("Club_Book", one.AItitle);
            Assert.Equal("GotoHome", two.AItitle);
            Type("run 20");
            Assert.True(Vector3.Distance(Find("LibraryPoint").transform.position, one.transform.position) < 1.5f);
            SystemManager.Instance.GameTime = 18 * 3600;
            Type("run 3.5");
            Assert.Equal("GotoHome", one.AItitle);
        }

        // B2 rule: a move runs only on the weekdays it is set for; by default not on Sunday, so on the seventh day
        // (StartWeek Monday) class 1-1 has no lesson at 8:30.
        [Fact]
        public void NoLessonOnSunday()
        {
            Start("wsimulator", 1f);
            CharacterAI boy = The<CharacterAI>("Student9");
            SystemManager.Instance.day = 6;
            Type("call ButtonNextTime ButtonSetting OnClickNextTime", "run 5");
            Assert.Equal("GotoSchool", boy.AItitle);
            Assert.False(boy.m_Sit.IsActive);
        }

        // B2 rule: a go-home move with no patrol points of its own still sends the student to her home point.
        [Fact]
        public void GoHomeWithoutPatrolPoints()
        {
            Start("wsimulator", 1f);
            CharacterAI girl = The<CharacterAI>("Student1");
            foreach (CharacterAI_Time.NextMove move in girl.GetComponent<CharacterAI_Time>().GetNextMove())
            {
                if (move.title == "GotoHome") move.PatrolPoint = new Transform[0];
            }
            SystemManager.Instance.GameTime = 15.5f * 3600;
            Type("run 3.5");
            Assert.Equal("GotoHome", girl.AItitle);
            Assert.Same(girl.GetComponent<CharacterStatus>().HomePoint, girl.Agent_Target);
            Assert.Equal(CharacterAI.MoveMode.Goto, girl.isMoveMode);
        }

        // B2 rule: a skipped move still names the room the next moves sit in, also when its title begins with it.
        [Fact]
        public void SkippedMoveNamesTheRoomToSitIn()
        {
            Start("wsimulator", 1f);
            CharacterAI girl = The<CharacterAI>("Student1");
            CharacterAI_Time time = girl.GetComponent<CharacterAI_Time>();
            CharacterAI_Time.NextMove library = Move("Tosyo_Reading", null, null, new Transform[0]), sit = Move("SitDown", null, null, new Transform[0]);
            library.Skip = true;
            sit.MoveMode = CharacterAI.MoveMode.GotoSeatAuto;
            sit.nextActionMode = CharacterAI.ActionMode.Sit;
            sit.BeginTimes = new CharacterAI_Time.Times(7, 0, 0);
            sit.EndTimes = new CharacterAI_Time.Times(8, 30, 0);
            time.SetNextMove(new[] { library, sit });
            time.NowState = -1;
            Type("run 3.5");
            Assert.Equal("SitDown", girl.AItitle);
            Assert.Equal(ChairManager.Instance.TosyoChair[0], girl.m_SittingSeat);
        }

        // B2 rule: an NPC told to turn to a point's facing turns in steps until it faces it and goes on, from any start.
        [Fact]
        public void NpcTurnsToTheFacingOfItsTarget()
        {
            Start("wsimulator");
            CharacterAI npc = The<CharacterAI>("Teacher_Kokugo2");
            npc.transform.rotation = Quaternion.Euler(0, 2, 0);
            npc.Agent_Target = new GameObject("Facing").transform;
            npc.isActionMode = CharacterAI.ActionMode.RotateToTargetRotation;
            Type("run 2");
            Assert.Equal(CharacterAI.ActionMode.None, npc.isActionMode);
        }

        // B4: hit by the player, a teacher runs off (alerting the one beside him, who flees too) to the police box,
        // where the report sets the police on the player.
        [Fact]
        public void HurtNpcFleesAlertsOthersAndReportsThePlayerToThePolice()
        {
            Start("wsimulator");
            GameObject player = Find("PlayerBoy");
            CharacterAI teacher = The<CharacterAI>("Teacher_Kokugo"), other = The<CharacterAI>("Teacher_Kokugo2");
            teacher.GetComponent<Health>().Damage(10f, teacher.transform.position, Vector3.zero, 0f, player, teacher.gameObject);
            Type("run 1.5");
            Assert.Equal(CharacterAI.MoveMode.Runaway, teacher.isMoveMode);
            Assert.Equal(player, teacher.GetAttacker());
            Assert.Equal(CharacterAI.MoveMode.Runaway, other.isMoveMode);
            Assert.Contains(teacher.Agent_Target, AI_MovePointManager.Instance.RunawayPoint);

            string message = "";
            for (int i = 0; i < 60 && !message.Contains("警察に通報された！注意！"); i++)
            {
                Type("run 1");
                message += SystemManager.Instance.m_MessageText.text;
            }
            Assert.Contains("警察に通報された！注意！", message);
            CharacterAI police = The<CharacterAI>("Police0");
            Assert.Equal(CharacterAI.MoveMode.Attack, police.isMoveMode);
            Assert.Equal(player, police.GetAttacker());
        }

        // B3: a student knocked out in class is back, alive and on the way to school, the next morning, not before.
        [Fact]
        public void KnockedOutStudentIsBackTheNextSchoolDay()
        {
            Start("wsimulator", 1f);
            Type("call ButtonNextTime ButtonSetting OnClickNextTime", "run 4");
            CharacterAI one = The<CharacterAI>("Student1");
            Health health = one.GetComponent<Health>();
            health.Damage(500f, one.transform.position, Vector3.zero, 0f, Find("PlayerBoy"), one.gameObject);
            Assert.False(health.IsAlive());
            Assert.Equal(1, one.WakeupDay);

            while (SystemManager.Instance.day == 0) Type("call ButtonNextTime ButtonSetting OnClickNextTime", "run 0.5");
            Assert.False(health.IsAlive());
            SystemManager.Instance.GameTime = one.WakeupTime + 60f;
            Type("run 1");
            Assert.True(health.IsAlive());
            Assert.True(one.gameObject.activeSelf);
            Assert.Equal("GotoSchool", one.AItitle);
            Assert.Equal(Find("SchoolGatePoint").transform.position, one.transform.position);
        }

        // B5: at the pool the girl and the boy change into the swimsuit bodies of their IDs (girl: MobBody_GirlSwim[0],
        // boy: MobBody_BoySwim[9 - 1 - 8]), which take their places in the class list, and at the next lesson back.
        [Fact]
        public void StudentsChangeIntoSwimsuitsAndBack()
        {
            Start("wsimulator", 1f);
            GameObject[] uniforms = { Find("Student1"), Find("Student9") }, swims = { Find("GirlSwim1"), Find("BoySwim9") };
            Type("call ButtonNextTime ButtonSetting OnClickNextTime", "call ButtonNextTime ButtonSetting OnClickNextTime", "run 3.5");
            for (int i = 0; i < 2; i++)
            {
                Assert.False(uniforms[i].activeSelf);
                Assert.True(swims[i].activeSelf);
                Assert.Equal(swims[i], StudentManager.Instance.Students1_1[8 * i]);
                Assert.Equal(uniforms[i].transform.position, swims[i].transform.position);
                Assert.NotNull(swims[i].transform.Find("root/Hips/Spine/Chest/UpperChest/Neck/Head/face"));
                Assert.Equal(1 + 8 * i, swims[i].GetComponent<CharacterStatus>().ID);
            }

            Type("call ButtonNextTime ButtonSetting OnClickNextTime", "run 3.5");
            for (int i = 0; i < 2; i++)
            {
                Assert.True(uniforms[i].activeSelf);
                Assert.False(swims[i].activeSelf);
                Assert.Equal(uniforms[i], StudentManager.Instance.Students1_1[8 * i]);
                Assert.False(uniforms[i].GetComponent<CharacterAI>().isClothChanged);
                Assert.Equal("Class1_1_Classroom", uniforms[i].GetComponent<CharacterAI>().AItitle);
            }
        }

        // B5 rule: a character with no timetable of its own changes clothes too: the uniform goes, the swimsuit stands in.
        [Fact]
        public void CharacterWithoutTimetableChangesClothes()
        {
            Start("wsimulator", 1f);
            GameObject girl = Find("Student1");
            Object.DestroyImmediate(girl.GetComponent<CharacterAI_Time>());
            Assert.True(CharacterBaseManager.Instance.ChangeCloth(girl, CharacterBaseManager.Cloth.Swim));
            Assert.False(girl.activeSelf);
            Assert.True(Find("GirlSwim1").activeSelf);
        }

        // B6: a hurt, hungry NPC eats what it carries (healed by the item, less hungry, item gone), another drinks;
        // a liking change is clamped and every change puts the character on the save's waiting list.
        [Fact]
        public void NpcsEatAndDrinkToHealAndStatusChangesWaitForTheSave()
        {
            Start("wsimulator");
            CharacterStatus eigo = The<CharacterStatus>("Teacher_Eigo"), rika = The<CharacterStatus>("Teacher_Rika");
            Health health = eigo.GetComponent<Health>();
            health.Damage(50f, eigo.transform.position, Vector3.zero, 0f, null, eigo.gameObject);
            rika.GetComponent<Health>().Damage(20f, rika.transform.position, Vector3.zero, 0f, null, rika.gameObject);
            Type("run 3.5");
            Assert.Equal(50f, health.CurrentHealth);
            Assert.Single(eigo.items);
            Type("run 15");
            Assert.Equal(80f, health.CurrentHealth);
            Assert.Empty(eigo.items);
            Assert.Equal(6 - 100 / 20, eigo.Hungry);
            Assert.Equal(90f, rika.GetComponent<Health>().CurrentHealth);
            Assert.Empty(rika.items);

            eigo.AddLike(8, 30);
            eigo.AddLike(8, -2000);
            Assert.Equal(-999, eigo.Likability[8]);
            var waiting = (System.Collections.Generic.List<CharacterStatus>)typeof(SaveGameManager).GetField("CStatusList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SaveGameManager.Instance);
            Assert.Contains(eigo, waiting);
            Assert.Contains(rika, waiting);
            Assert.Single(waiting, c => c == eigo);
        }

        // B6 rule: a character with no IsRendered part (nothing tells whether it is seen) still gains and loses mood.
        [Fact]
        public void MoodChangesWithoutIsRendered()
        {
            Start("wsimulator");
            CharacterStatus one = Player.Kit.Character("Passerby", Find("Cast"), 120, 0, new Vector3(3, 0, 3), false, false);
            Object.DestroyImmediate(one.transform.Find("Mesh").GetComponent<IsRendered>());
            one.gameObject.SetActive(true);
            Type("run 0.5");
            int mood = one.isMood;
            one.AddMood(3);
            one.AddMood(-1);
            Assert.Equal(mood + 2, one.isMood);
        }

        // B2 rule: a teacher's "Begin_Teach" moves aimed at the lectern template are sent to the lectern of the room
        // the move before led to (1-2 here), whether the lectern is the walk target, the next target or a patrol point.
        [Fact]
        public void TeacherScheduleIsSentToTheLecternOfTheRoomBefore()
        {
            Start("wsimulator");
            var root = new GameObject("Sensei_Test");
            Transform template = new GameObject("KyodanC").transform, door = new GameObject("Door1_2").transform;
            CharacterAI_Time walk = new GameObject("Walk").AddComponent<CharacterAI_Time>();
            walk.SetNextMove(new[] { Move("GotoRoom", null, null, new[] { template, door }) });
            CharacterAI_Time teach = new GameObject("Teach").AddComponent<CharacterAI_Time>();
            teach.SetNextMove(new[] { Move("Begin_Teach", template, null, new Transform[0]), Move("Begin_Teach2", null, template, new Transform[0]), Move("Begin_Teach3", null, null, new[] { template }) });
            CharacterAI_Set set = root.AddComponent<CharacterAI_Set>();
            set.AItime = new[] { Block(walk), Block(teach) };

            CharacterAI_Time.NextMove[] moves = set.GetNextMove();
            Transform lectern = AI_MovePointManager.Instance.KyodanPosC[1].trm[2];
            Assert.Equal(lectern, moves[1].Agent_Target);
            Assert.Equal(lectern, moves[2].nextTarget);
            Assert.Null(moves[2].Agent_Target);
            Assert.Same(lectern, moves[3].PatrolPoint[0]);

            // A timetable that opens with the lesson has no room before it: the lectern stays the template.
            set.AItime = new[] { Block(teach) };
            Assert.Same(template, set.GetNextMove()[0].Agent_Target);
        }

        static CharacterAI_Time.NextMove Move(string title, Transform target, Transform next, Transform[] points)
        {
            return new CharacterAI_Time.NextMove { title = title, Agent_Target = target, nextTarget = next, PatrolPoint = points, Chatstrs = new string[0], week = new CharacterAI_Time.Week() };
        }

        static CharacterAI_Set.CharacterAI_TimeExt Block(CharacterAI_Time time)
        {
            return new CharacterAI_Set.CharacterAI_TimeExt { AItime = time, BeginTimeE = new CharacterAI_Time.Times(9, 0, 0), EndTimeE = new CharacterAI_Time.Times(10, 0, 0) };
        }

        // B4: touching an NPC shows its mood over its head: one who loves the player (heart) starts guarding and
        // following it, a cheerful one is glad, one who dislikes the player angry; a confused one stops fighting;
        // an NPC far from the player is not drawn until the player comes near.
        [Fact]
        public void NpcMoodLoveAndDefendConfusionAndDistanceCulling()
        {
            Start("wsimulator");
            CharacterAI fan = The<CharacterAI>("Teacher_Kokugo"), glad = The<CharacterAI>("Teacher_Eigo"), cross = The<CharacterAI>("Teacher_Rika");
            fan.GetComponent<CharacterStatus>().AddLike(8, 100);
            glad.GetComponent<CharacterStatus>().isMood = 10;
            cross.GetComponent<CharacterStatus>().AddLike(8, -20);
            Type("enter Teacher_Kokugo PlayerBoy", "enter Teacher_Eigo PlayerBoy", "enter Teacher_Rika PlayerBoy");
            Transform head = fan.transform.Find("root/Hips/Spine/Chest/UpperChest/Neck/Head");
            Transform heart = head.GetChild(head.childCount - 1);
            Assert.Equal(ParticleManager.Instance.Heart.name + "(Clone)", heart.name);
            Assert.True(heart.gameObject.activeSelf);
            Assert.Equal(CharacterAI.MoveMode.Defend, fan.isMoveMode);
            Assert.Equal(Find("PlayerBoy"), fan.DefendCharacter);
            Assert.Equal(CharacterAI.PurposeMode.Defender, fan.isPurposeMode);
            Assert.Contains(glad.transform.GetComponentsInChildren<Transform>(true), t => t.name == ParticleManager.Instance.Fun.name + "(Clone)");
            Assert.Contains(cross.transform.GetComponentsInChildren<Transform>(true), t => t.name == ParticleManager.Instance.Anger.name + "(Clone)" && t.gameObject.activeSelf);

            cross.ChangeMoveMode(CharacterAI.MoveMode.Attack);
            cross.AttackerAdd(Find("PlayerBoy"));
            cross.ConfusionStartInvoke();
            Assert.Equal(CharacterAI.MoveMode.Idle, cross.isMoveMode);
            Assert.Null(cross.GetAttacker());

            CharacterAI clerk = The<CharacterAI>("Police1");
            Type("run 0.5");
            Assert.False(clerk.Mesh.activeSelf);
            Assert.True(glad.Mesh.activeSelf);
            Find("PlayerBoy").transform.position = clerk.transform.position + new Vector3(5, 0, 0);
            Type("run 0.5");
            Assert.True(clerk.Mesh.activeSelf);
            Assert.False(glad.Mesh.activeSelf);
        }

        // B3 rule: a student with a commute who is knocked out starts the next day's walk to school at her class's
        // time (1-1: 7:20), whichever class the manager set up last.
        [Fact]
        public void RestartedCommuteStartsAtTheStudentsClassTime()
        {
            Start("wsimulator", 33f);
            CharacterAI girl = The<CharacterAI>("Student1");
            girl.GetComponent<Health>().Damage(500f, girl.transform.position, Vector3.zero, 0f, Find("PlayerBoy"), girl.gameObject);
            while (SystemManager.Instance.day == 0) Type("call ButtonNextTime ButtonSetting OnClickNextTime", "run 0.2");
            SystemManager.Instance.GameTime = girl.WakeupTime + 60f;
            Type("run 1");
            Assert.True(girl.GetComponent<Health>().IsAlive());
            CharacterAI_Time.NextMove walk = girl.GetComponent<CharacterAI_Time>().GetNextMove()[0];
            Assert.Equal("WalkToSchool", walk.title);
            Assert.Equal(7 * 3600 + 20 * 60, walk.BeginTimes.Getfloat());
        }
    }
}
