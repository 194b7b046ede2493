using System.Collections.Generic;
using System.Linq;
using Opsive.ThirdPersonController;
using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    // The town's events (C1-C15): each starts from SystemManager's time check, a trigger or the call the scene wires.
    public class EventTests : Flow
    {
        SystemManager Sm { get { return SystemManager.Instance; } }

        // The player stands at pos at the given hour; a second lets SystemManager's time check (every 30 frames) run.
        void At(float hour, Vector3 pos, float seconds = 1f)
        {
            Sm.m_Character.transform.position = pos;
            Sm.GameTime = hour * 3600f;
            Engine.Run(seconds);
        }

        bool Cleared(Trophy.ID id)
        {
            return TrophyManager.Instance.MissionCheck(id);
        }

        static T Field<T>(object target, string name)
        {
            for (System.Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new System.ArgumentException(name);
        }

        // C1: at night with the player in the school the skeleton sits at every desk and the statues wake; beating
        // all skeletons, then both statues, clears each trophy; after midnight the clones go and the statues stand
        // again at their own points.
        [Fact]
        public void NightSchoolSkeletonsAndStatuesClearThenReset()
        {
            Start("wsimulator");
            var honeo = HoneoManager.Instance;
            At(19.5f, new Vector3(25, 4, 100), 3f);
            Assert.Equal(2, honeo.HoneoS.Count);
            Assert.False(Find("DoorSyodouFuusa").activeSelf);
            Assert.True(The<EnemyReplaceTrigger>("HoneoFreeze").ON);

            foreach (Health h in Field<List<Health>>(honeo, "m_EnemyHealth")) h.InstantDeath();
            Engine.Run(1f);
            Assert.True(Cleared(Trophy.ID.Event_Gaikotu));
            Assert.False(Cleared(Trophy.ID.Event_Zou));
            The<Health>("Tyoukoku").InstantDeath();
            The<Health>("Bronze").InstantDeath();
            Engine.Run(1f);
            Assert.True(Cleared(Trophy.ID.Event_Zou));

            Find("Tyoukoku").transform.position = new Vector3(0, 0, 0);
            Sm.GameTime = 86399f;
            Engine.Run(1f);
            Assert.Empty(honeo.HoneoS);
            Assert.False(honeo.Showed);
            Assert.Equal(new Vector3(26, 4, 95), Find("Tyoukoku").transform.position);
            Assert.Equal(100f, The<Health>("Bronze").CurrentHealth);
            Assert.True(Find("DoorSyodouFuusa").activeSelf);
        }
        // C1 rules: outside the school, or before 19:00, nothing shows.
        [Fact]
        public void NightSchoolNeedsThePlayerInsideAfterSeven()
        {
            Start("wsimulator");
            At(20f, new Vector3(-20, 0, -30));
            Assert.False(HoneoManager.Instance.Showed);
            At(18.5f, new Vector3(25, 4, 100));
            Assert.False(HoneoManager.Instance.Showed);
            Assert.True(Find("DoorSyodouFuusa").activeSelf);
        }

        // C2: in the park in the evening the rangers and their enemies appear; when the lost white ranger reaches the
        // exit the enemies attack, both rangers fight them, the trophy clears; after 21:00 all are put back.
        [Fact]
        public void RangerShowLostRangerFoundStartsTheFight()
        {
            Start("wsimulator");
            At(18f, new Vector3(-20, 0, -30), 1.5f);
            GameObject white = Find("2_sentaiWhite (Mob)");
            string greeting = The<ChatEvent>("RangerYellow").str_Aisatu;
            Assert.True(white.activeSelf && Find("RangerYellow").activeSelf);
            Assert.True(Enumerable.Range(0, 3).All(i => Find("SentaiEnemy" + i).activeSelf));

            Find("SentaiMaigoExit").SendMessage("OnTriggerEnter", white.GetComponent<Collider>());
            Assert.True(Cleared(Trophy.ID.Event_LostPerson));
            Assert.Equal(CharacterAI.MoveMode.Attack, The<CharacterAI>("SentaiEnemy0").isMoveMode);
            foreach (string ranger in new[] { "2_sentaiWhite (Mob)", "RangerYellow" })
            {
                Assert.Equal(CharacterAI.MoveMode.Attack, Find(ranger).GetComponent<CharacterAI>().isMoveMode);
                Assert.StartsWith("SentaiEnemy", Find(ranger).GetComponent<CharacterAI>().GetAttacker().name);
            }
            Assert.Equal("Whew!", The<ChatEvent>("RangerYellow").str_Aisatu);
            // The fighters go on fighting without an error.
            Assert.DoesNotContain("Exception", Console("run 8"));

            At(21.5f, new Vector3(-20, 0, -30));
            Assert.False(Find("SentaiEnemy0").activeSelf);
            Assert.NotEqual(CharacterAI.MoveMode.Attack, white.GetComponent<CharacterAI>().isMoveMode);
            Assert.Equal(new Vector3(-20, 0, -40), white.transform.position);

            // The next evening the rangers greet as before; the player beside both of them keeps only the enemy
            // (tagged so, as the game's enemies are) in its hit list when one comes.
            At(18f, new Vector3(-20, 0, -30), 1.5f);
            Assert.Equal(greeting, The<ChatEvent>("RangerYellow").str_Aisatu);
            Find("SentaiEnemy0").tag = "Enemy";
            Type("enter PlayerBoy RangerYellow", "enter PlayerBoy \"2_sentaiWhite (Mob)\"", "enter PlayerBoy SentaiEnemy0");
            EnemyHitTrigger near = The<EnemyHitTrigger>("PlayerBoy");
            Assert.Equal(1, near.hits);
            Assert.Equal(new[] { Find("SentaiEnemy0"), null, null, null, null, null }, near.Enemy);
        }

        // C3: an anglerfish that sees the player chases it; the teacher's check clears the lesson only when every
        // fish was beaten, not when they were cooked; a life reset brings them back.
        [Fact]
        public void AnglerfishClearOnlyWhenBeatenNotCooked()
        {
            Start("wsimulator");
            GameObject teacher = StudentManager.Instance.Teacher_Kateika;
            CharacterAI ai = teacher.GetComponent<CharacterAI>();
            Sm.m_Character.transform.position = new Vector3(28, 4, 96);
            Vector3 from = Find("Ankou0").transform.position;
            Type("enter Ankou0 PlayerBoy", "run 0.5");
            Assert.True(Vector3.Distance(Find("Ankou0").transform.position, Sm.m_Character.transform.position) < Vector3.Distance(from, Sm.m_Character.transform.position));

            Type("call KateikaManager KateikaManager AnkouCookSet");
            Assert.Equal(0f, The<Health>("Ankou1").CurrentHealth);
            Assert.False(KateikaManager.Instance.CheckClear(KateikaManager.EventName.Ankou));
            ai.ActionCheck(CharacterAI.ActionMode.AnkouReset);
            Assert.Equal(100f, The<Health>("Ankou0").CurrentHealth);

            The<Health>("Ankou0").InstantDeath();
            ai.ActionCheck(CharacterAI.ActionMode.CheckAnkouClear);
            Assert.False(Cleared(Trophy.ID.Event_Ankou));
            The<Health>("Ankou1").InstantDeath();
            ai.ActionCheck(CharacterAI.ActionMode.CheckAnkouClear);
            Assert.True(Cleared(Trophy.ID.Event_Ankou));
            Assert.Equal(CharacterAI.ActionMode.None, ai.isActionMode);
        }

        // C4: in the store in the late afternoon moths fill it and the clerk complains; beating them all (the first
        // one too) clears the trophy, the clerk likes the player and greets as before; out of hours they go.
        [Fact]
        public void ConvenienceMothsClearedThenGone()
        {
            Start("wsimulator");
            var ga = GaAI_GotoPoints.Instance;
            At(16f, new Vector3(0, 0, -20), 4f);
            var moths = Field<List<GameObject>>(ga, "GaS");
            Assert.Equal(3, moths.Count);
            Assert.Equal("ガがいっぱいで大変！", The<ChatEvent>("ConveniClerk").str_Aisatu);
            Assert.False(The<ShopDestroyTrigger>("ConveniShelf").enabled);

            foreach (GameObject m in moths) m.GetComponent<Health>().InstantDeath();
            Engine.Run(1f);
            Assert.False(Cleared(Trophy.ID.Event_Ga));
            The<Health>("Ga").InstantDeath();
            Engine.Run(4f);
            Assert.True(Cleared(Trophy.ID.Event_Ga));
            Assert.Equal(50, The<CharacterStatus>("ConveniClerk").Likability[Sm.m_CharacterStatus.ID]);
            Assert.Equal("Welcome!", The<ChatEvent>("ConveniClerk").str_Aisatu);
            Assert.True(The<ShopDestroyTrigger>("ConveniShelf").enabled);

            At(20f, new Vector3(0, 0, -20));
            Assert.False(ga.Showed);
            Assert.Empty(moths);
        }

        // C5: at night the UFO comes to one of its points; shooting it down clears the trophy and stops both its
        // turrets; by day it is gone.
        [Fact]
        public void UfoAtNightShotDownThenGoneByDay()
        {
            Start("wsimulator");
            At(22f, new Vector3(0, 0, 0));
            GameObject ufo = Find("UFO");
            Assert.True(ufo.activeSelf);
            Assert.Contains(UFOManager.Instance.UFO_RandomPoint, p => Vector3.Distance(p.position, ufo.transform.position) < 30f);
            Assert.Contains("Target = null", Console("get UFO SimpleTurret Target"));
            // Under 1000 its turret attacks the player, also when one hit takes it under 500.
            ufo.GetComponent<Health>().Damage(600f, Vector3.zero, Vector3.zero, 0f, Sm.m_Character, ufo);
            Engine.Run(30f);
            Assert.False(Cleared(Trophy.ID.Event_UFO));
            Assert.Contains("Target = PlayerBoy (Transform)", Console("get UFO SimpleTurret Target"));
            Assert.Equal(5f, ufo.GetComponent<UFO_AI>().speed);
            ufo.GetComponent<Health>().InstantDeath();
            Engine.Run(1f);
            Assert.True(Cleared(Trophy.ID.Event_UFO));
            Assert.False(ufo.GetComponent<SimpleTurret>().enabled || ufo.GetComponent<UFO_AI>().m_SimpleTurret2.enabled);
            At(12f, new Vector3(0, 0, 0));
            Assert.False(ufo.activeSelf);
            Assert.False(UFOManager.Instance.Showed);
        }

        // C6: at the chapel in the evening the wedding gathers; after 21:00 it is gone, and the next evening it is back
        // in place; a shot bell falls.
        [Fact]
        public void ChapelWeddingGathersAndBellFalls()
        {
            Start("wsimulator");
            At(19f, new Vector3(0, 0, 0));
            Assert.False(Find("Hanayome").activeSelf);
            At(19f, new Vector3(290, 6.5f, -100));
            foreach (string who in new[] { "Hanayome", "Hanamuko", "ChapelMan0", "ChapelWoman0" }) Assert.True(Find(who).activeSelf, who);
            Vector3 place = Find("Hanayome").transform.position;
            Find("Hanayome").transform.position = Vector3.zero;
            At(21.5f, new Vector3(290, 6.5f, -100));
            foreach (string who in new[] { "Hanayome", "Hanamuko", "ChapelMan0", "ChapelWoman0" }) Assert.False(Find(who).activeSelf, who);
            At(19f, new Vector3(290, 6.5f, -100));
            foreach (string who in new[] { "Hanayome", "Hanamuko", "ChapelMan0", "ChapelWoman0" }) Assert.True(Find(who).activeSelf, who);
            Assert.Equal(place, Find("Hanayome").transform.position);

            var bell = The<ChapelBellFallTriger>("ChapelBell");
            bell.Damage(50f, Vector3.zero, Vector3.zero, 0f, Sm.m_Character, bell.gameObject);
            Assert.Equal(RigidbodyConstraints.FreezeAll, bell.GetComponent<Rigidbody>().constraints);
            bell.Damage(60f, Vector3.zero, Vector3.zero, 0f, Sm.m_Character, bell.gameObject);
            Assert.Equal(RigidbodyConstraints.None, bell.GetComponent<Rigidbody>().constraints);
        }

        // C7: the swan boats are out 9:00-18:00 and riding one clears its trophy; after hours they go, except one
        // somebody sits in.
        [Fact]
        public void SwanBoatsOutByDayKeptWhileTaken()
        {
            Start("wsimulator");
            At(10f, new Vector3(-195, 0, -120));
            Assert.True(Enumerable.Range(0, 3).All(i => Find("SwanBoat" + i).activeSelf));
            SitOn("SwanBoat1");
            Assert.True(The<SitObject>("SwanBoat1").isSitting());
            Assert.True(Cleared(Trophy.ID.Yuenchi_SwanBoat));
            At(18.5f, new Vector3(0, 0, 0));
            Assert.False(Find("SwanBoat0").activeSelf);
            Assert.True(Find("SwanBoat1").activeSelf);
            Assert.False(Find("SwanBoat2").activeSelf);
        }
        // The player sits on a seat (the Sit ability, as the seat's button starts it).
        void SitOn(string seat)
        {
            var sit = Sm.m_Character.GetComponent<Opsive.ThirdPersonController.Abilities.Sit>();
            sit.SetSitObject(The<SitObject>(seat));
            sit.StartAbility();
            Engine.Run(1f);
        }

        // C8: at lunch the shop is open; the player comes in, sits at the counter, orders the best set from the
        // chef, pays for it, is served and eats; leaving the shop clears the counter.
        [Fact]
        public void SushiShopOrderServeEatPay()
        {
            Start("wsimulator");
            At(12f, new Vector3(60, 0, -30));
            Assert.True(Find("Ippei").activeSelf);
            Sm.m_CharacterStatus.Money = 5000;
            Type("enter SusiyaDoor PlayerBoy", "enter Ippei PlayerBoy");
            SitOn("SusiyaSeat");
            Assert.True(Find("SentakusiCanvas").activeSelf);
            Type("call SentakusiCanvas ButtonSentakuSi OnSentakuPress 1", "run 3");
            Assert.Equal(2200, Sm.m_CharacterStatus.Money);
            Assert.True(Find("SusiSet_TokuJou").activeSelf && Find("SusiSet_Susi").activeSelf);
            Assert.Equal(SusiEatTrigger.Type.Tokujou, Sm.m_CharacterStatus.Event_EatType);

            Type("enter SusiPlate PlayerBoy");
            var action = Sm.m_Character.GetComponent<Opsive.ThirdPersonController.Abilities.GenericAction>();
            Assert.Equal(Opsive.ThirdPersonController.Abilities.GenericAction.Type.EatSushi, action.type);
            Assert.True(The<SusiEat>("SusiPlate").IsInteractionReady());
            The<SusiEat>("SusiPlate").Interact();
            Assert.False(Find("SusiSet_Susi").activeSelf);

            Type("enter SusiyaExitPoint PlayerBoy", "run 0.1");
            Assert.False(Find("SusiSetAll").activeSelf);
        }

        // C8 rules: too little money is refused with a message and nothing is served; the surprise order is any of
        // the joke plates and clears its trophy; the shop is closed before 11:00.
        [Fact]
        public void SushiShopRefusesWithoutMoneyAndServesAJokeForOmakase()
        {
            Start("wsimulator");
            At(12f, new Vector3(60, 0, -30));
            Sm.m_CharacterStatus.Money = 1000;
            Type("enter SusiyaDoor PlayerBoy", "enter Ippei PlayerBoy");
            SitOn("SusiyaSeat");
            Type("call SentakusiCanvas ButtonSentakuSi OnSentakuPress 3", "run 3");
            Assert.Equal(1000, Sm.m_CharacterStatus.Money);
            Assert.False(Find("SusiSetAll").activeSelf);
            Assert.Contains("You dont have enough money", Sm.m_MessageText.text);

            Sm.m_CharacterStatus.Money = 5000;
            var susiya = The<EventSusiya>("Ippei");
            susiya.EventSusiSet(4);
            Engine.Run(3f);
            Assert.InRange(5000 - Sm.m_CharacterStatus.Money, 500, 1500);
            Assert.True(Sm.m_CharacterStatus.Event_EatType >= SusiEatTrigger.Type.WasabiYamamori);
            Assert.True(Cleared(Trophy.ID.Sushiya_Eat));

            Engine.Reset();
            Start("wsimulator");
            At(9f, new Vector3(60, 0, -30));
            Assert.False(SusiyaManager.Instance.Open);
            Assert.False(Find("SusiyaDoor").GetComponent<Collider>().enabled);
        }

        // C9: the patrol is made at the start and walks its round; the hall fills with yakuza when the player comes in; crossing the
        // hall sends every yakuza still standing (not the beaten ones) after the player; the boss waits upstairs.
        [Fact]
        public void YakuzaOfficeHallTurnsOnThePlayerAndTheBossAppears()
        {
            Start("wsimulator", 2.5f);
            Assert.Equal(2, Engine.AllGameObjects().Count(g => g.name.StartsWith("Negai(Clone)")));
            Vector3 from = Find("Negai(Clone)1").transform.position;
            Engine.Run(5f);
            Assert.NotEqual(from, Find("Negai(Clone)1").transform.position);
            Type("enter YakuzaEventManager PlayerBoy", "run 1");
            var made = Field<GameObject[]>(YakuzaEventManager.Instance, "DestroyObj").Where(g => g != null).ToList();
            Assert.Equal(10, made.Count);
            made[0].GetComponent<Health>().InstantDeath();
            Type("enter YakuzaAreaHiroma PlayerBoy", "run 1");
            Assert.Equal(Sm.m_Character.transform, made[9].GetComponent<CharacterAI>().Agent_Target);
            Assert.Null(made[0].GetComponent<CharacterAI>().Agent_Target);

            Type("enter YakuzaAreaKumityo PlayerBoy", "run 1");
            Assert.True(Find("Kumityou").activeSelf);
            Assert.Equal(Sm.m_Character.transform, The<CharacterAI>("Kumityou").Agent_Target);
            Assert.Equal(12, Field<GameObject[]>(YakuzaEventManager.Instance, "DestroyObj").Count(g => g != null));
        }

        // C9 rules: the office gives back a weapon the player lacks; leaving far from the office hides the boss
        // unless the boss room was entered.
        [Fact]
        public void YakuzaOfficeWeaponsAndBossOnLeaving()
        {
            Start("wsimulator", 2.5f);
            Find("YakuzaKatana").SetActive(false);
            Type("enter YakuzaAreaJimusyo PlayerBoy", "run 1");
            Assert.True(Find("YakuzaKatana").activeSelf);

            Find("Kumityou").SetActive(true);
            Sm.m_Character.transform.position = new Vector3(150, 0, 100);
            Type("exit YakuzaAreaOut PlayerBoy");
            Assert.False(Find("Kumityou").activeSelf);
        }

        // C10: on the beach in the evening the barbecue is laid out and the crowd comes; it goes at night and comes
        // back the next evening, a beaten guest revived.
        [Fact]
        public void BeachBarbecueComesEachEvening()
        {
            Start("wsimulator");
            At(18f, new Vector3(-100, 0, -195));
            foreach (string what in new[] { "Parasol0", "Kusi1", "BBQMan0", "BBQWoman0" }) Assert.True(Find(what).activeSelf, what);
            The<Health>("BBQMan0").InstantDeath();
            At(21f, new Vector3(-100, 0, -195));
            Assert.False(Find("BBQMan0").activeSelf);
            At(18f, new Vector3(-100, 0, -195));
            Assert.True(Find("BBQMan0").activeSelf);
            Assert.Equal(100f, The<Health>("BBQMan0").CurrentHealth);
        }

        // C11: entering the show darkens the park and the teddies dance in, pair by pair; leaving far ends it and
        // the lights come back.
        [Fact]
        public void TeddyShowDancesInAndEndsWhenThePlayerLeaves()
        {
            Start("wsimulator");
            Sm.m_Character.transform.position = new Vector3(-100, 0, -60);
            Type("enter Event_TeddyShowBegin PlayerBoy");
            Assert.True(Sm.LightChanged);
            Engine.Run(7f);
            var show = Event_TeddyShowBegin.Instance;
            Assert.True(show.TeddyShowed);
            Assert.Equal(4, Field<List<GameObject>>(show, "TeddyBs").Count);
            Assert.Equal(4, Field<List<GameObject>>(show, "TeddyPs").Count);
            Assert.True(Sm.SpotLightShow.activeSelf);

            Sm.m_Character.transform.position = new Vector3(700, 0, 700);
            Engine.Run(0.5f);
            Assert.Empty(Field<List<GameObject>>(show, "TeddyBs"));
            Assert.False(Sm.LightChanged);
            Assert.False(Sm.SpotLightShow.activeSelf);
        }

        // C11 rules: a teddy seen starts its dance (and stops its animator behind the camera); one dancing in circles
        // speeds up when a character passes.
        [Fact]
        public void TeddyDancesWhenSeenAndSpeedsUp()
        {
            Start("wsimulator");
            GameObject teddy = Find("TeddyB");
            teddy.SetActive(true);
            teddy.GetComponent<Animator>().enabled = false;
            Sm.m_Character.transform.position = teddy.transform.position - new Vector3(0, 0, 5);
            Type("run 2");
            Assert.True(teddy.GetComponent<Animator>().enabled);
            Assert.True(teddy.GetComponent<Opsive.ThirdPersonController.Abilities.Generic>().IsActive);
            Sm.m_Character.transform.position = teddy.transform.position + new Vector3(0, 0, 10);
            Type("run 0.1");
            Assert.False(teddy.GetComponent<Animator>().enabled);

            CharacterAI ai = teddy.GetComponent<CharacterAI>();
            ai.isActionMode = CharacterAI.ActionMode.DanceRotate;
            ai.Speed = 0.2f;
            Type("enter TeddyB PlayerBoy");
            Assert.Equal(0.2f, ai.Speed);
            teddy.SendMessage("OnTriggerEnter", Find("Student1").GetComponent<Collider>());
            Assert.Equal(1f, ai.Speed);
        }

        // C12: on the school ground after class three horses come out; a rider takes a free one; in the evening
        // the free ones go and a ridden one stays.
        [Fact]
        public void RidingClubHorsesComeOutAndStayWhileRidden()
        {
            Start("wsimulator");
            At(16f, new Vector3(50, 0, 140), 4f);
            var horses = Field<List<GameObject>>(RidingClubManager.Instance, "HorseS");
            Assert.Equal(3, horses.Count);
            RideableObject first = RidingClubManager.Instance.SearchHorse();
            Assert.Same(horses[0].GetComponent<RideableObject>(), first);
            first.isRiding = true;
            Assert.Same(horses[1].GetComponent<RideableObject>(), RidingClubManager.Instance.SearchHorse());

            At(20f, new Vector3(50, 0, 140));
            Assert.Single(horses);
            Assert.True(horses[0].GetComponent<RideableObject>().isRiding);
        }

        // C13: on the field the start trigger waits; the game puts everybody at the start, bombs fall every few
        // seconds and go off, each goal counts on the score board; leaving the field ends it.
        [Fact]
        public void BigBallSoccerBombsAndEveryGoalCounts()
        {
            Start("wsimulator");
            Sm.m_Character.transform.position = new Vector3(120, 0, 300);
            Engine.Run(0.1f);
            Assert.True(Find("OodamaStartTrigger").activeSelf);
            Type("call OodamaManager OodamaManager GameStart", "run 3.5");
            Assert.False(Find("OodamaStartTrigger").activeSelf);
            Assert.Equal(new Vector3(120, 0, 270), Sm.m_Character.transform.position);
            Assert.True(Engine.AllGameObjects().Count(g => g.name.StartsWith("OodamaBomb")) >= 3);

            Type("enter SoccerGoalA PlayerBoy", "enter SoccerGoalB PlayerBoy", "enter SoccerGoalA Student1");
            Assert.Equal("2 - 1", Sm.m_CanvasScoreText.text);

            Sm.m_Character.transform.position = new Vector3(0, 0, 0);
            Engine.Run(6f);
            Assert.Equal(0, Engine.AllGameObjects().Count(g => g.name.StartsWith("OodamaBomb")));
        }

        // C14: the coffee cups' switch offers faster or slower; the speed steps by 5 within its range and turns the
        // ride; the coaster's cars run their path, at its end go back to their start and set off again; riding the ferris
        // wheel clears its trophy.
        [Fact]
        public void RidesSpeedSwitchCoasterResetAndFerrisWheel()
        {
            Start("wsimulator");
            var cups = The<AnimeRotate>("CoffeeCup");
            Type("enter CoffeeCupSpeedSwitch PlayerBoy", "call SentakusiCanvas ButtonSentakuSi OnSentakuPress 1", "run 0.1");
            Assert.Equal(5f, cups.speed);
            Assert.Equal(5f, The<Animator>("CoffeeCupAnime").speed);
            foreach (int i in Enumerable.Range(0, 4)) Type("enter CoffeeCupSpeedSwitch PlayerBoy", "call SentakusiCanvas ButtonSentakuSi OnSentakuPress 1", "run 0.1");
            Assert.Equal(20f, cups.speed);
            foreach (int i in Enumerable.Range(0, 5)) Type("enter CoffeeCupSpeedSwitch PlayerBoy", "call SentakusiCanvas ButtonSentakuSi OnSentakuPress 2", "run 0.1");
            Assert.Equal(0f, cups.speed);

            Type("run 3");
            Assert.NotEqual(new Vector3(-200, 0, -185), Find("coaster0").transform.position);
            Type("run 2");
            Assert.Equal(new Vector3(-200, 0, -185), Find("coaster0").transform.position);
            Type("run 11");
            Assert.NotEqual(new Vector3(-200, 0, -185), Find("coaster0").transform.position);

            Sm.m_Character.transform.position = new Vector3(-142, 10, -120);
            Engine.Run(0.1f);
            SitOn("KanransyaGondola");
            Assert.True(Cleared(Trophy.ID.Yuenchi_Kanransya));
        }

        // C15: the teachers' schedules wipe the blackboards, one subject or all.
        [Fact]
        public void BlackboardsWipedBySubjectOrAll()
        {
            Start("wsimulator");
            CharacterAI teacher = StudentManager.Instance.Teacher_Eigo.GetComponent<CharacterAI>();
            foreach (string t in new[] { "Itagaki_EigoText0", "Itagaki_SugakuText1", "Itagaki_KokugoText0" }) Find(t).SetActive(true);
            teacher.ActionCheck(CharacterAI.ActionMode.ItagakiRemoveEigo);
            Assert.False(Find("Itagaki_EigoText0").activeSelf);
            Assert.True(Find("Itagaki_SugakuText1").activeSelf);
            teacher.ActionCheck(CharacterAI.ActionMode.ItagakiRemoveAll);
            Assert.False(Find("Itagaki_SugakuText1").activeSelf || Find("Itagaki_KokugoText0").activeSelf);
        }
    }
}
