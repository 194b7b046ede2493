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

        // B2 rule: a teacher's "Begin_Teach" moves aimed at the lectern template are sent to the lectern of the room
        // the move before led to (1-2 here), whether the lectern is the walk target or the next target.
        [Fact]
        public void TeacherScheduleIsSentToTheLecternOfTheRoomBefore()
        {
            Start("wsimulator");
            var root = new GameObject("Sensei_Test");
            Transform template = new GameObject("KyodanC").transform, door = new GameObject("Door1_2").transform;
            CharacterAI_Time walk = new GameObject("Walk").AddComponent<CharacterAI_Time>();
            walk.SetNextMove(new[] { Move("GotoRoom", null, null, new[] { template, door }) });
            CharacterAI_Time teach = new GameObject("Teach").AddComponent<CharacterAI_Time>();
            teach.SetNextMove(new[] { Move("Begin_Teach", template, null, new Transform[0]), Move("Begin_Teach2", null, template, new Transform[0]) });
            CharacterAI_Set set = root.AddComponent<CharacterAI_Set>();
            set.AItime = new[] { Block(walk), Block(teach) };

            CharacterAI_Time.NextMove[] moves = set.GetNextMove();
            Transform lectern = AI_MovePointManager.Instance.KyodanPosC[1].trm[2];
            Assert.Equal(lectern, moves[1].Agent_Target);
            Assert.Equal(lectern, moves[2].nextTarget);
            Assert.Null(moves[2].Agent_Target);
        }

        static CharacterAI_Time.NextMove Move(string title, Transform target, Transform next, Transform[] points)
        {
            return new CharacterAI_Time.NextMove { title = title, Agent_Target = target, nextTarget = next, PatrolPoint = points, Chatstrs = new string[0] };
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
