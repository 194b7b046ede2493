using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    // The town's things: seats and beds, cars, the segway course, the jet pack, doors and the gate, physics props, sway.
    public class ThingsTests : Play
    {
        static float Health(string name)
        {
            return Find(name).GetComponent<Health>().CurrentHealth;
        }

        // B12: the chair's trigger hands the seat to the player, who sits on it and gets up facing as the chair does;
        // the seat is free again. Sitting down again, sideways input does not stand him up before he has settled.
        // The bed the same, twice: a bed must not stay taken after its sleeper got up, who keeps the bed's facing.
        [Fact]
        public void PlayerSitsOnAChairAndLiesOnABedTwice()
        {
            Start("wsimulator");
            Find("Chair").transform.rotation = Quaternion.Euler(0, 90, 0);
            Type("enter ChairTrigger PlayerBoy", "call PlayerBoy Sit StartAbility", "run 1");
            SitObject chair = The<SitObject>("Chair");
            Assert.False(chair.CanSit());
            Assert.True(Scenes().isCharacterSitting);
            Assert.Equal(chair.SitPosition.position, Find("PlayerBoy").transform.position);
            Type("call PlayerBoy Sit StopAbility", "exit ChairTrigger PlayerBoy");
            Assert.True(chair.CanSit());
            Assert.False(Scenes().isCharacterSitting);
            Assert.Equal(90f, Find("PlayerBoy").transform.eulerAngles.y, 1);
            Type("enter ChairTrigger PlayerBoy", "call PlayerBoy Sit StartAbility", "call PlayerBoy RigidbodyCharacterController set_RelativeInputVector 1,0,0", "run 0.3");
            Assert.True(The<Sit>("PlayerBoy").IsActive);
            Type("run 1", "call PlayerBoy RigidbodyCharacterController set_RelativeInputVector 0,0,0", "exit ChairTrigger PlayerBoy");
            Assert.False(The<Sit>("PlayerBoy").IsActive);

            Trophy denki = System.Array.Find(TrophyManager.Instance.trophys, t => t.tID == Trophy.ID.GoumonDenkiIsu);
            Assert.False(denki.Clear);
            Type("enter DenkiIsuTrigger PlayerBoy", "call PlayerBoy Sit StartAbility", "run 1");
            Assert.True(denki.Clear);
            Type("call PlayerBoy Sit StopAbility");

            SleepObject bed = The<SleepObject>("Bed");
            Find("Bed").transform.rotation = Quaternion.Euler(0, 90, 0);
            for (int i = 0; i < 2; i++)
            {
                Assert.True(bed.CanSleep());
                Type("enter Bed PlayerBoy", "call PlayerBoy Sleep StartAbility", "run 1");
                Assert.True(The<Sleep>("PlayerBoy").IsActive);
                Assert.False(bed.CanSleep());
                Type("call PlayerBoy Sleep StopAbility", "exit Bed PlayerBoy");
                Assert.Equal(90f, Find("PlayerBoy").transform.eulerAngles.y, 1);
            }
        }

        // B12: a bench whose seats are all taken still seats the player (on a seat, as a chair would); a bed for two
        // with places for three body types gives the cat butler his own place, so one is left, and is full with two.
        [Fact]
        public void FullBenchSeatsOneMoreAndASharedBedCountsItsSleepers()
        {
            Start("wsimulator");
            SitObject bench = Player.Kit.Seat("Bench", null, new Vector3(5, 0, 20), false);
            bench.SitPoints = new[] { Player.Kit.Obj("Seat0", bench.gameObject).transform, Player.Kit.Obj("Seat1", bench.gameObject).transform };
            bench.gameObject.SetActive(true);
            Type("call Bench SitObject GetSitPosition Middle1 true 0", "call Bench SitObject GetSitPosition Middle1 true 0");
            Assert.False(bench.CanSit());
            Assert.DoesNotContain("error", Type("call PlayerBoy Sit SetSitObject Bench", "call PlayerBoy Sit StartAbility", "run 0.5"));
            Assert.Equal(new Vector3(5, 0, 20), Find("PlayerBoy").transform.position);
            Type("call PlayerBoy Sit StopAbility");

            GameObject twin = Player.Kit.Obj("TwinBed", null, false);
            SleepObject bed = twin.AddComponent<SleepObject>();
            bed.HowManyBed = 2;
            bed.SleepPosition = Player.Kit.Obj("SleepPosition", twin).transform;
            bed.PositionMiddle1 = Player.Kit.Obj("Middle1", twin).transform;
            bed.PositionMiddle2 = Player.Kit.Obj("Middle2", twin).transform;
            bed.PositionCatButler = Player.Kit.Obj("CatButler", twin).transform;
            twin.SetActive(true);
            Assert.DoesNotContain("error", Type("call PlayerBoy Sit SetHeight CatButler", "call PlayerBoy Sleep SetSleepObject TwinBed", "call PlayerBoy Sleep StartAbility", "run 0.5"));
            Assert.True(bed.CanSleep());
            Type("call PlayerGirl Sleep SetSleepObject TwinBed", "call PlayerGirl Sleep StartAbility", "run 0.5");
            Assert.False(bed.CanSleep());
        }

        static SystemManager Scenes()
        {
            return SystemManager.Instance;
        }

        // B13: a moving car hurts by the square of the relative speed; a parked one or an AI car standing still does
        // not; a car knocks a segway's rider off; a wrecked car is stopped and burns, and the repair button puts it
        // back whole at its place.
        [Fact]
        public void CarsHurtByTheirSpeedAndAWreckIsRepaired()
        {
            Start("wsimulator");
            Type("hit Car_SportsCar1 PlayerGirl 10");
            Assert.Equal(100f, Health("PlayerGirl"));
            Type("hit SedanCar1 PlayerGirl 5");
            Assert.Equal(75f, Health("PlayerGirl"));
            Type("hit SedanCar1 PlayerGirl 1");
            Assert.Equal(75f, Health("PlayerGirl"));

            Find("PlayerGirl").transform.position = Find("Segway").transform.position + Vector3.right;
            Type("call PlayerGirl SegwayRide CanStartAbility", "call PlayerGirl SegwayRide StartAbility");
            Assert.Equal(Find("PlayerGirl"), The<SegwayController>("Segway").RidingCharacter);
            Type("hit SedanCar1 Segway 1");
            Assert.Null(The<SegwayController>("Segway").RidingCharacter);
            Assert.False(The<SegwayRide>("PlayerGirl").IsActive);
            Assert.True(The<RagdollGenerater>("PlayerGirl").isRagDoll);

            Type("hit TaxiCar1 PlayerGirl 5");
            Assert.Equal(75f, Health("PlayerGirl"));
            The<AgentController>("TaxiCar1").SetNewTarget(Find("TaxiGoal").transform);
            Type("run 1", "hit TaxiCar1 PlayerGirl 5");
            Assert.Equal(50f, Health("PlayerGirl"));

            // A wrecked AI car is hidden 60 s after the hit that wrecked it; a later hit on the wreck sets nothing again.
            Type("hit SedanCar1 TaxiCar1 20", "run 30", "hit SedanCar1 TaxiCar1 20", "run 31");
            Assert.False(Find("TaxiCar1").activeSelf);
            Assert.False(The<CarHealth>("TaxiCar1").IsInvoking("HideAIPatoCar"));

            Type("hit SedanCar1 Car_SportsCar1 20");
            Assert.Equal(0f, Health("Car_SportsCar1"));
            Assert.False(The<CarAttack>("Car_SportsCar1").enabled);
            Assert.True(The<EVP.VehicleController>("Car_SportsCar1").BrokenFlag);
            Assert.True(The<ParticleSystem>("Car_SportsCar1/BrokenFire").isPlaying);

            The<UnityEngine.UI.Button>("ButtonCarRepair0").onClick.Invoke();
            Assert.Equal(100f, Health("Car_SportsCar1"));
            Assert.True(The<CarAttack>("Car_SportsCar1").enabled);
            Assert.False(The<EVP.VehicleController>("Car_SportsCar1").BrokenFlag);
            Assert.Equal(new Vector3(43.39f, 0.14f, -67.59f), Find("Car_SportsCar1").transform.position);
        }

        // B14: the start trigger puts the player at the start; riding shows the current check point, each one passed
        // shows the next, the last is the goal. Leaving the course area hides it.
        [Fact]
        public void SegwayCourseRunsFromStartThroughCheckPointsToGoal()
        {
            Start("wsimulator");
            Type("enter SegwayStartTrigger PlayerBoy", "run 0.1");
            SyogaibutuManager course = SyogaibutuManager.Instance;
            Assert.Equal(0, course.Checked);
            Assert.False(Find("SegwayStartTrigger").activeSelf);
            Assert.Equal(Find("SegwayStartPoint").transform.position, Find("PlayerBoy").transform.position);
            Assert.False(Find("CheckPoint0").activeSelf);

            Assert.Contains("True", Type("call PlayerBoy SegwayRide CanStartAbility"));
            Type("call PlayerBoy SegwayRide StartAbility");
            Assert.Equal(Find("PlayerBoy"), The<SegwayController>("Segway").RidingCharacter);
            Assert.True(Find("CheckPoint0").activeSelf);
            Type("enter CheckPoint0 PlayerBoy");
            Assert.False(Find("CheckPoint0").activeSelf);
            Assert.True(Find("CheckPoint1").activeSelf);
            Assert.False(course.Goaled);
            Type("enter CheckPoint1 PlayerBoy");
            Assert.True(course.Goaled);
            Assert.Equal(2, course.Checked);
            // Past the goal, getting on or off the segway has no check point left to show or hide.
            Assert.Equal("called SyogaibutuManager.SegwayRide", Type("call SyogaibutuManager SyogaibutuManager SegwayRide false").Trim());

            Find("PlayerBoy").transform.position = Vector3.zero;
            Type("run 0.1");
            Assert.Equal(-1, course.Checked);
            Assert.False(Find("Baria0").activeSelf);
        }

        // B16: flying opens the pack, which lights the flames; landing puts them out and folds the pack away.
        [Fact]
        public void JetPackOpensWithFlamesAndClosesOnLanding()
        {
            Start("wsimulator");
            JetPackFireN.JetPackFire fire = The<JetPackFireN.JetPackFire>("PlayerBoy/root/Hips/Spine/JetPack/JetPackFire");
            Transform pack = Find("PlayerBoy/root/Hips/Spine/JetPack/JetPack").transform;
            Assert.Contains("True", Type("call PlayerBoy Fly CanStartAbility"));
            Type("call PlayerBoy Fly StartAbility", "run 1");
            Assert.True(fire.gameObject.activeSelf);
            Assert.NotEqual(JetPackFireN.JetPackFire.state_OFF, fire.state);
            Assert.Equal(100f, pack.GetComponent<SkinnedMeshRenderer>().GetBlendShapeWeight(0));
            Type("call PlayerBoy Fly StopAbility", "run 3");
            Assert.Equal(JetPackFireN.JetPackFire.state_OFF, fire.state);
            Assert.False(fire.gameObject.activeSelf);
            Assert.Equal(Vector3.zero, pack.localScale);
        }

        // B18: a sliding door opens while someone is in it and closes when the last one leaves; a door left open by
        // someone who walked off without leaving its trigger closes by itself, the swinging one too. The school gate
        // follows the clock.
        [Fact]
        public void DoorsOpenForWhoEntersAndCloseWhenNobodyIsLeft()
        {
            Start("wsimulator");
            Transform slideL = Find("SchoolDoor/DoorL").transform;
            Type("enter SchoolDoor PlayerBoy", "enter SchoolDoor PlayerGirl", "run 1");
            Assert.Equal(1f, slideL.localPosition.x, 3);
            Assert.Equal(-1f, Find("SchoolDoor/DoorR").transform.localPosition.x, 3);
            Type("exit SchoolDoor PlayerGirl", "run 0.5");
            Assert.Equal(1f, slideL.localPosition.x, 3);
            Type("exit SchoolDoor PlayerBoy", "run 1");
            Assert.Equal(0f, slideL.localPosition.x, 3);

            Transform swingL = Find("GymDoor/DoorL").transform;
            Type("enter GymDoor PlayerBoy", "enter SchoolDoor PlayerBoy", "run 1");
            Assert.Equal(95f, swingL.localEulerAngles.y, 1);
            Type("run 15");
            Assert.Equal(0f, swingL.localEulerAngles.y, 1);
            Assert.Equal(0f, slideL.localPosition.x, 3);

            KoumonGateManager gate = KoumonGateManager.Instance;
            Type("run 3");
            Assert.True(gate.isOpen);
            SystemManager.Instance.GameTime = 76000f;
            Type("run 3");
            Assert.False(gate.Open);
            Assert.True(gate.isClose);
            // A swinging gate turns its wings from where they stood to the limit, and stays there.
            gate.openType = DoorOpen.OpenType.Rotate;
            gate.moveXYZ = DoorOpen.XYZ.Y;
            SystemManager.Instance.GameTime = 30000f;
            Type("run 3");
            Assert.Equal(95f, Find("KoumonGate/GateL").transform.localEulerAngles.y, 1);
            Assert.Equal(265f, Find("KoumonGate/GateR").transform.localEulerAngles.y, 1);
        }

        // B19: the cup ride carries who stands on its stage (NPCs too) and its exit floor lets them off; the pool floor
        // lifts a sunk NPC; a bomb hurts and is spent; a house rammed hard enough falls and four seconds later an angry
        // neighbour comes for the player; a slide gives what touches it its friction-less material.
        [Fact]
        public void PhysicsPropsCarryLiftHurtAndBreak()
        {
            Start("wsimulator");
            Transform stage = Find("CupStage").transform;
            Type("hit CupStage PlayerGirl 1", "hit CupStage PlayerBoy 1");
            Assert.Equal(stage.parent, Find("PlayerGirl").transform.parent);
            Assert.Equal(stage.parent, Find("PlayerBoy").transform.parent);
            Type("hit CupExitFloor PlayerGirl 1");
            Assert.Null(Find("PlayerGirl").transform.parent);

            Find("PlayerGirl").transform.position = new Vector3(-30, 0.5f, -30);
            Type("enter PoolFloor PlayerGirl");
            Assert.Equal(1.919f, Find("PlayerGirl").transform.position.y, 3);

            Type("hit Bomb PlayerGirl 1");
            Assert.Equal(70f, Health("PlayerGirl"));
            Assert.False(Find("Bomb").activeSelf);

            Type("hit House PlayerBoy 4");
            Assert.True(Find("House").activeSelf);
            Type("hit House PlayerBoy 5");
            Assert.False(Find("House").activeSelf);
            Assert.False(Find("HouseRoof").activeSelf);
            Assert.True(Find("HouseDebris").activeSelf);
            Type("run 4.5");
            CharacterAI mob = null;
            foreach (CharacterAI ai in Object.FindObjectsOfType<CharacterAI>())
            {
                if (ai.name.StartsWith("AngryMan") && ai.gameObject.activeInHierarchy) mob = ai;
            }
            Assert.NotNull(mob);
            Assert.Equal(Find("PlayerBoy"), mob.m_Attacker[0]);

            string foot = Path(Find("PlayerBoy").transform.Find("root/Hips/RightFoot").gameObject);
            float before = Health("PlayerGirl");
            Type("hit " + foot + " PlayerGirl 3");
            Assert.Equal(before, Health("PlayerGirl"));
            Type("call PlayerBoy CharacterStatus OnKickAttackStart");
            Assert.True(Find(foot).GetComponent<Collider>().enabled);
            Type("hit " + foot + " PlayerGirl 3");
            Assert.Equal(before - 10f, Health("PlayerGirl"));
            new KickAttackStartEnd().OnStateExit(The<Animator>("PlayerBoy"), new AnimatorStateInfo(), 0);
            Assert.False(The<CharacterStatus>("PlayerBoy").isKickAttack);

            Type("hit IceSlide PlayerGirl 1");
            Assert.Equal("Ice", Find("PlayerGirl").GetComponent<Collider>().material.name);
        }

        // B20: a ponytail sways down under its small weight and keeps its length; a sphere in the way pushes it out,
        // out of its reach in one step.
        [Fact]
        public void PonytailDroopsKeepsItsLengthAndIsPushedOutOfTheHead()
        {
            Start("wsimulator");
            Transform bone = Find("Ponytail/HairBone").transform;
            Transform tip = Find("Ponytail/HairBone/HairTip").transform;
            Type("run 2");
            Assert.True(tip.position.y < bone.position.y - 0.0005f);
            Assert.Equal(0.3f, Vector3.Distance(bone.position, tip.position), 3);

            Transform head = Find("Ponytail/Head").transform;
            head.position = tip.position + new Vector3(0, -0.1f, 0);
            Type("run 0.02");
            Assert.True(Vector3.Distance(tip.position, head.position) >= 0.149f);
            Type("run 0.5");
            Assert.True(Vector3.Distance(tip.position, head.position) >= 0.149f);
        }

        // B20: the walking mannequin swings its arms and legs in opposite phase, arms held out; it stops posing when
        // not seen. Losing balance drops its upper animator layers, regaining it brings them back.
        [Fact]
        public void MannequinWalksByBoneScriptAndPuppetLayersFollowBalance()
        {
            Start("wsimulator");
            Transform armL = Find("Mannequin/Hips/Spine/Chest/UpperChest/LeftShoulder/LeftUpperArm").transform;
            Transform armR = Find("Mannequin/Hips/Spine/Chest/UpperChest/RightShoulder/RightUpperArm").transform;
            Transform legR = Find("Mannequin/Hips/RightUpperLeg").transform;
            Type("run 0.3");
            float swing = Mathf.DeltaAngle(0, armL.localEulerAngles.x);
            Assert.NotEqual(0f, swing, 1);
            Assert.Equal(-swing, Mathf.DeltaAngle(0, armR.localEulerAngles.x), 1);
            Assert.Equal(swing, Mathf.DeltaAngle(0, legR.localEulerAngles.x), 1);
            Assert.Equal(80f, armL.localEulerAngles.z, 1);
            Type("run 0.3");
            Assert.NotEqual(swing, Mathf.DeltaAngle(0, armL.localEulerAngles.x), 1);
            // From the table pose to standing: the bent neck and turned hands come back too.
            The<BoneScriptAnimation>("Mannequin").animeID = BoneScriptAnimation.AnimeID.Sit2;
            Type("run 0.1");
            The<BoneScriptAnimation>("Mannequin").animeID = BoneScriptAnimation.AnimeID.Idle1;
            Type("run 0.1");
            Assert.Equal(Quaternion.identity, Find("Mannequin/Hips/Spine/Chest/UpperChest/Neck").transform.localRotation);
            Assert.Equal(Quaternion.identity, Find("Mannequin/Hips/Spine/Chest/UpperChest/LeftShoulder/LeftUpperArm/LeftLowerArm/LeftHand").transform.localRotation);
            The<SkinnedMeshRenderer>("Mannequin/Body").isVisible = false;
            Quaternion held = armL.localRotation;
            Type("run 0.3");
            Assert.Equal(held, armL.localRotation);

            var weights = (System.Collections.Generic.Dictionary<int, float>)typeof(Animator).GetField("m_LayerWeights", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(The<Animator>("Mannequin"));
            Type("call Mannequin PuppetController OnLoseBalance");
            Assert.Equal(0f, weights[1]);
            Assert.Equal(0f, weights[2]);
            Assert.False(weights.ContainsKey(0));
            Type("call Mannequin PuppetController OnRegainBalance");
            Assert.Equal(1f, weights[2]);
        }
    }
}
