using UnityEngine;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Integrations.EVP;
using Yuremono;

namespace Player
{
    // The town's life: class 1-1's timetable, where NPCs run to, a change of clothes, snacks; seats and a bed, the
    // cars and their repair, the segway course, doors and the school gate, the physics props, the swaying hair and
    // the walking mannequin, the made characters' jet packs and the boy's kick.
    public static partial class Scenes
    {
        static partial void TownLife()
        {
            LifeLayers();
            LifeSchedules();
            LifeMovePoints();
            LifeClothes();
            LifeSnacks();
            LifeSeats();
            LifeCars();
            LifeSegwayCourse();
            LifeDoors();
            LifeProps();
            LifeSway();
            LifeJetPacks();
            LifeKick();
            LifeIk();
            LifeSchool();
        }

        // Class 1-1's school bags (on each student's chest), the desk objects the seated take out, and a mob who walks
        // into the school along the "SchoolIN1" path when its way point event fires.
        static void LifeSchool()
        {
            foreach (GameObject student in TownStudents.Students1_1)
            {
                if (student == null) continue;
                Kit.Obj<Kaban>("Kaban", student.transform.Find("root/Hips/Spine/Chest").gameObject);
            }
            DeskObjManager desk = Kit.Obj<DeskObjManager>("DeskObjManager", TownManagers);
            foreach (string name in new[] { "Enpitu", "SmartPhone", "Note", "Book", "Onigiri", "Bentou", "Sandwich", "YakisobaPan", "Coffee", "Greentea", "Hasi", "Knife", "Fork", "Spoon", "Danberu" })
            {
                GameObject prefab = Engine.Prefab(name);
                prefab.AddComponent<ItemSub>();
                Kit.Set(desk, name, prefab);
            }
            Kit.Set(desk, "HideDanberu", Kit.Obj("HideDanberu", desk.gameObject, false));

            SWS.BezierPathManager path = Kit.Obj<SWS.BezierPathManager>("SchoolIN1");
            path.waypoints = new[] { Kit.Obj("SchoolIN1_0", path.gameObject).transform, Kit.Obj("SchoolIN1_1", path.gameObject).transform };
            path.waypoints[0].position = new Vector3(-10, 0, 40);
            path.waypoints[1].position = new Vector3(-10, 0, 50);
            GameObject mob = Kit.Obj("MobWalker");
            mob.transform.position = new Vector3(-10, 0, 30);
            mob.AddComponent<SWS.splineMove>();
            mob.AddComponent<MobWayPointSearch>();
        }

        // The made boy's aim and look IK, run by the controller bridge toward the camera's look position, his eyes, and
        // the pistol his right hand holds when he equips it.
        static void LifeIk()
        {
            GameObject boy = TownBoy.gameObject;
            boy.AddComponent<RootMotion.FinalIK.AimIK>();
            boy.AddComponent<RootMotion.FinalIK.LookAtIK>();
            boy.AddComponent<RootMotion.FinalIK.FullBodyBipedIK>();
            boy.AddComponent<Opsive.ThirdPersonController.Integration.FinalIK.FinalIKControllerBridge>();
            // The body's own head chain, where CharacterStatus finds the eyes for LookAtIK.
            GameObject bone = boy.transform.Find("root").gameObject;
            foreach (string b in new[] { "center", "groove", "upper body", "upper body2", "neck", "head" }) bone = Kit.Obj(b, bone);
            Kit.Obj("eyes", bone);
            Kit.Obj("eye_R_", bone);
            Transform hand = boy.transform.Find("root/Hips/Spine/Chest/RightHand");
            Item pistol = Kit.Obj<Item>("Pistol", hand.gameObject);
            pistol.ItemType = WeaponTypes[0];
            pistol.ItemName = "Pistol";
            pistol.HandTransform = hand;
        }

        // The made boy's kick: a foot collider, on only while the kick animation runs, that strikes as a melee weapon.
        static void LifeKick()
        {
            GameObject foot = TownBoy.transform.Find("root/Hips/RightFoot").gameObject;
            foot.AddComponent<CapsuleCollider>().enabled = false;
            foot.AddComponent<KickAttackHitCollider>();
            foot.AddComponent<Opsive.ThirdPersonController.MeleeWeapon>();
        }

        // The jet pack on each made character's back (opened by its blend shape), handed to its Fly ability.
        static void LifeJetPacks()
        {
            foreach (CharacterStatus c in new[] { TownBoy, TownGirl })
            {
                Transform jet = c.transform.Find("root/Hips/Spine/JetPack");
                JetPackOpenClose pack = jet.Find("JetPack").GetComponent<JetPackOpenClose>();
                if (pack.GetComponent<SkinnedMeshRenderer>() == null) pack.gameObject.AddComponent<SkinnedMeshRenderer>();
                c.GetComponent<Opsive.ThirdPersonController.Abilities.Fly>().SetJetPack(jet.Find("JetPackFire").GetComponent<JetPackFireN.JetPackFire>(), pack);
            }
        }

        // People are on the "Player" layer, which the alert and the door's stuck check look for.
        static void LifeLayers()
        {
            int layer = LayerMask.NameToLayer("Player");
            TownBoy.gameObject.layer = layer;
            TownGirl.gameObject.layer = layer;
            foreach (Transform person in TownCast.transform)
            {
                if (person.gameObject.layer == 0) person.gameObject.layer = layer;
            }
        }

        // Class 1-1's day, every day of the week: walk to the school gate, sit at one's own classroom seat, go home.
        // Each block's times are those of its CharacterAI_Set entry.
        static void LifeSchedules()
        {
            GameObject root = Kit.Obj("Schedules", TownManagers);
            Transform gate = Kit.Obj("SchoolGatePoint", root).transform;
            gate.position = new Vector3(0, 0, 45);
            // After school a student with a club goes to the club's timetable, one without goes home.
            CharacterAI_Time.NextMove afterSchool = Move("AfterSchool", CharacterAI.MoveMode.Action, null, CharacterAI.ActionMode.None, CharacterAI.ActionMode.GetAfterSchool);
            afterSchool.CompliteNext = true;
            CharacterAI_Set.CharacterAI_TimeExt[] day =
            {
                Block(root, "GotoSchool1_1", 7, 0, 8, 30, Move("GotoSchool", CharacterAI.MoveMode.Goto, gate)),
                Block(root, "Class1_1", 8, 30, 12, 0, Move("Class1_1_Classroom", CharacterAI.MoveMode.GotoSeatAuto, null, CharacterAI.ActionMode.Sit)),
                Block(root, "Pool1_1", 12, 0, 13, 0, Move("Pool_Swim", CharacterAI.MoveMode.Action, null, CharacterAI.ActionMode.None, CharacterAI.ActionMode.ChangeSwim)),
                Block(root, "Class1_1b", 13, 0, 15, 30, Move("Class1_1_Classroom", CharacterAI.MoveMode.GotoSeatAuto, null, CharacterAI.ActionMode.Sit)),
                Block(root, "AfterSchool1_1", 15, 30, 23, 0, afterSchool, Move("GotoHome", CharacterAI.MoveMode.GotoHome, null)),
            };
            var week = (CharacterAI_Set[])typeof(StudentManager).GetField("AISet1_1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(TownStudents);
            foreach (CharacterAI_Set set in week) set.AItime = day;
            // Student9 (the boy) is in the book club: after school to the library until 18:00, then home.
            TownStudents.Students1_1[8].GetComponent<CharacterStatus>().JoinedClub = CharacterStatus.Club.Book;
            Transform library = Kit.Obj("LibraryPoint", root).transform;
            library.position = new Vector3(-5, 0, 50);
            var club = (CharacterAI_Set)typeof(StudentManager).GetField("AISet_Club_Book", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(TownStudents);
            club.AItime = new[]
            {
                Block(root, "Club_Book", 15, 30, 18, 0, Move("Club_Book", CharacterAI.MoveMode.Goto, library)),
                Block(root, "ClubGotoHome", 18, 0, 23, 0, Move("GotoHome", CharacterAI.MoveMode.GotoHome, null)),
            };
            // The girl walks from home to school on her own commute, timed by the class.
            CharacterAI_Set commute = Kit.Obj<CharacterAI_Set>("Commute1", root);
            commute.AItime = new[] { Block(root, "Commute1Walk", 7, 0, 8, 0, Move("WalkToSchool", CharacterAI.MoveMode.Goto, gate)) };
            TownStudents.Students1_1[0].AddComponent<GotoSchoolAIset>().GotoSchoolAI = commute;
            foreach (GameObject student in TownStudents.Students1_1)
            {
                if (student == null) continue;
                Transform home = Kit.Obj(student.name + "Home", root).transform;
                home.position = student.transform.position + new Vector3(0, 0, -30);
                student.GetComponent<CharacterStatus>().HomePoint = home;
                student.GetComponent<CharacterAI>().WakeupON = true;
                // Left far behind (the player out of its big trigger), a walker gives way to its dummy until that is seen.
                student.GetComponent<CharacterStatus>().ActiveOnVisible = true;
                Kit.Trigger<CharacterAI_SubTrigger>("TriggerBig", student, student.transform.position).triggerType = CharacterAI_SubTrigger.TriggerType.Big;
            }
        }

        // Class 1-1's girl (ID 1, body number 0) and boy (ID 9, body number 9 - 1 - 8) have their swimsuit bodies
        // waiting; the face moves over to them.
        static void LifeClothes()
        {
            CharacterBaseManager bodies = TownManagers.transform.Find("CharacterBaseManager").GetComponent<CharacterBaseManager>();
            Kit.Set(bodies, "MobBody_GirlSwim", new[] { SwimBody(TownStudents.Students1_1[0], "GirlSwim1") });
            Kit.Set(bodies, "MobBody_BoySwim", new[] { SwimBody(TownStudents.Students1_1[8], "BoySwim9") });
        }

        static GameObject SwimBody(GameObject student, string name)
        {
            CharacterStatus status = student.GetComponent<CharacterStatus>();
            CharacterStatus swim = Kit.Character(name, TownCast, status.ID, status.Sex, student.transform.position, false, false);
            swim.gameObject.layer = LayerMask.NameToLayer("Player");
            Transform head = student.transform.Find("root/Hips/Spine/Chest/UpperChest/Neck/Head");
            Kit.Obj("face", head.gameObject);
            Kit.Obj("eyes", head.gameObject);
            Kit.Obj("eyes", swim.transform.Find("root/Hips/Spine/Chest/UpperChest/Neck/Head").gameObject);
            return swim.gameObject;
        }

        // The English teacher carries a rice ball and the science teacher a tea; both have just eaten, and eat and drink
        // when hungry again.
        static void LifeSnacks()
        {
            Snack(TownStudents.Teacher_Eigo, "Rice ball", ItemSub.Type.Eat, 30);
            Snack(TownStudents.Teacher_Rika, "Tea", ItemSub.Type.Drink, 10);
        }

        static void Snack(GameObject holder, string name, ItemSub.Type type, int recovery)
        {
            ItemSub item = Kit.Obj<ItemSub>(name, holder, false);
            item.Name = name;
            item.type = type;
            item.Recovery = recovery;
            holder.GetComponent<CharacterStatus>().items.Add(item);
            holder.GetComponent<CharacterStatus>().Hungry = 0;
        }

        // Where NPCs run to when attacked (both by the police box: whoever gets there reports the attacker), one walk
        // route, and the teachers' lecterns by floor and room ([floor].trm[room], rooms 1 and 2).
        static void LifeMovePoints()
        {
            AI_MovePointManager points = Kit.Obj<AI_MovePointManager>("AI_MovePointManager", TownManagers);
            Vector3 koban = new Vector3(120, 0, -40);
            points.RunawayPoint = new[] { Kit.Obj("RunawayPointKouban1", points.gameObject).transform, Kit.Obj("RunawayPointKouban2", points.gameObject).transform };
            points.RunawayPoint[0].position = koban;
            points.RunawayPoint[1].position = koban + new Vector3(3, 0, 0);
            Kit.Trigger<PoliceRunawayKobanTrigger>("KobanTrigger", null, koban + new Vector3(1, 0, -3));

            MovePoints route = Kit.Obj<MovePoints>("MovePointsSchoolRoad", points.gameObject);
            route.MovePoint = new[] { Kit.Obj("Road0", route.gameObject).transform, Kit.Obj("Road1", route.gameObject).transform };
            route.MovePoint[1].position = new Vector3(0, 0, 40);
            route.MovePointCnct0 = new Transform[0];
            route.MovePointCnct1 = new Transform[0];
            Kit.Set(points, "m_movePoints", new[] { route });

            string[] sides = { "C", "L", "R", "Rotate" };
            AI_MovePointManager.Kyodan[][] lecterns = new AI_MovePointManager.Kyodan[4][];
            for (int k = 0; k < 4; k++)
            {
                lecterns[k] = new AI_MovePointManager.Kyodan[4];
                for (int floor = 0; floor < 4; floor++)
                {
                    lecterns[k][floor] = new AI_MovePointManager.Kyodan { trm = new Transform[3] };
                    for (int room = 1; room < 3; room++)
                    {
                        Transform t = Kit.Obj("Kyodan" + sides[k] + floor + "_" + room, points.gameObject).transform;
                        t.position = new Vector3(-25 - room * 5, floor * 4, -5 - k);
                        lecterns[k][floor].trm[room] = t;
                    }
                }
            }
            points.KyodanPosC = lecterns[0];
            points.KyodanPosL = lecterns[1];
            points.KyodanPosR = lecterns[2];
            points.KyodanPosRotate = lecterns[3];
        }

        static CharacterAI_Time.NextMove Move(string title, CharacterAI.MoveMode mode, Transform point, CharacterAI.ActionMode then = CharacterAI.ActionMode.None, CharacterAI.ActionMode now = CharacterAI.ActionMode.None)
        {
            var move = new CharacterAI_Time.NextMove
            {
                title = title,
                Purpose = CharacterAI.PurposeMode.Student,
                MoveMode = mode,
                CompliteNext = false,
                Patrol = point != null,
                patrolMode = CharacterAI.PatrolMode.Point,
                PatrolPoint = new[] { point },
                nextActionMode = then,
                actionMode = now,
                Chatstrs = new string[0],
                GameObjects = new GameObject[0],
                week = new CharacterAI_Time.Week(),
            };
            return move;
        }

        static CharacterAI_Set.CharacterAI_TimeExt Block(GameObject root, string name, int h1, int m1, int h2, int m2, params CharacterAI_Time.NextMove[] moves)
        {
            CharacterAI_Time time = Kit.Obj<CharacterAI_Time>(name, root);
            time.SetNextMove(moves);
            return new CharacterAI_Set.CharacterAI_TimeExt
            {
                BeginTimeE = new CharacterAI_Time.Times(h1, m1, 0),
                EndTimeE = new CharacterAI_Time.Times(h2, m2, 0),
                AItime = time,
            };
        }

        // A chair (with its sit trigger) and a bed (its own sleep trigger).
        static void LifeSeats()
        {
            SitObject chair = Kit.Seat("Chair", null, new Vector3(5, 0, 5));
            Kit.Set(Kit.Trigger<SitTrigger>("ChairTrigger", null, new Vector3(5, 0, 4)), "Sitobj", chair);
            // The torture room's electric chair: sitting on it is a trophy; its switch is an interactive target.
            SitObject denki = Kit.Seat("GoumonDenkiIsu", null, new Vector3(5, 0, 12));
            denki.TrophySitCheck = true;
            denki.DenkiIsuPose = true;
            denki.gameObject.AddComponent<DenkiIsuSwitchInteractive>();
            Kit.Set(Kit.Trigger<SitTrigger>("DenkiIsuTrigger", null, new Vector3(5, 0, 11)), "Sitobj", denki);

            GameObject bed = Kit.Obj("Bed");
            bed.transform.position = new Vector3(8, 0, 5);
            bed.AddComponent<BoxCollider>().isTrigger = true;
            SleepObject sleep = bed.AddComponent<SleepObject>();
            sleep.SleepPosition = Kit.Obj("SleepPosition", bed).transform;
            bed.AddComponent<SleepTrigger>();
        }

        // The player's sports car, parked, and a sedan on the road with its driver; the car manager repairs them.
        static void LifeCars()
        {
            GameObject mine = Car("Car_SportsCar1", new Vector3(40, 0, -60));
            mine.AddComponent<IsMyCar>();
            mine.AddComponent<VehicleDisabler>();
            // The driver's seat, for every body type.
            CarSitPoint seat = mine.AddComponent<CarSitPoint>();
            seat.m_SitPosR = Kit.Obj("DriverSeat", mine).transform;
            seat.m_SitPosR.localPosition = new Vector3(-0.3f, 0.2f, 0);
            seat.m_SitPosR_CatButler = seat.m_SitPosR_Child = seat.m_SitPosR_Girl = seat.m_SitPosR;
            // The made characters get in a car on the Default layer before them; the main camera follows the car
            // driven.
            TownBoy.GetComponent<DriveEdyVehicle>().m_VehicleLayer = LayerMask.GetMask("Default");
            TownGirl.GetComponent<DriveEdyVehicle>().m_VehicleLayer = LayerMask.GetMask("Default");
            TownSystem.m_CameraController.gameObject.AddComponent<CameraHandler>();
            TownSystem.m_CameraController.gameObject.AddComponent<EVP.VehicleCameraController>();
            GameObject sedan = Car("SedanCar1", new Vector3(60, 0, -60));
            sedan.GetComponent<EVP.VehicleController>().throttleInput = 1f;
            // A taxi driven by its AI, waiting at the stand until given somewhere to go.
            GameObject taxi = Car("TaxiCar1", new Vector3(80, 0, -60));
            taxi.GetComponent<EVP.VehicleController>().throttleInput = 1f;
            taxi.AddComponent<AgentController>();
            taxi.AddComponent<AICarDriver>();
            Kit.Obj("TaxiGoal", taxi).transform.position = new Vector3(80, 0, 200);
            // A traffic car driving its round of the road (USR_AICar), with the driver AI the taxi has.
            GameObject traffic = Car("TrafficCar1", new Vector3(120, 0, -100));
            traffic.GetComponent<EVP.VehicleController>().throttleInput = 1f;
            traffic.AddComponent<AgentController>();
            traffic.AddComponent<AICarDriver>();
            GameObject road = Kit.Obj("TrafficRoad");
            Kit.Set(traffic.AddComponent<USR_AICar>(), "WayPoints", new[]
            {
                Point("TrafficWay0", road, new Vector3(120, 0, -100)), Point("TrafficWay1", road, new Vector3(180, 0, -100)),
                Point("TrafficWay2", road, new Vector3(180, 0, -140)), Point("TrafficWay3", road, new Vector3(120, 0, -140))
            });
            Kit.Set(TownManagers.transform.Find("CarManager").GetComponent<CarManager>(), "MyCars", new[] { mine, sedan });
            // The game menu's repair buttons, one a car.
            for (int i = 0; i < 2; i++)
            {
                int n = i;
                UnityEngine.UI.Button repair = Kit.Button("ButtonCarRepair" + i, TownGameSetting, null, "Repair car " + (i + 1));
                ButtonSetting setting = repair.gameObject.AddComponent<ButtonSetting>();
                repair.onClick.AddListener(() => setting.OnClick_CarRepair(n));
            }
        }

        static GameObject Car(string name, Vector3 position)
        {
            GameObject car = Kit.Obj(name);
            car.tag = "Car";
            car.transform.position = position;
            car.AddComponent<Rigidbody>();
            car.AddComponent<BoxCollider>();
            car.AddComponent<EVP.VehicleController>();
            car.AddComponent<EVP.VehicleAudio>();
            car.AddComponent<EVP.VehicleStandardInput>();
            car.AddComponent<EVP.VehicleTireEffects>();
            car.AddComponent<EVP.VehicleDamage>();
            CarHealth health = car.AddComponent<CarHealth>();
            health.DamagedEffectON = true;
            Kit.Set(health, "DamagedSmoke", Kit.Obj<ParticleSystem>("DamagedSmoke", car));
            Kit.Set(health, "DamagedFire", Kit.Obj<ParticleSystem>("DamagedFire", car));
            Kit.Set(health, "BrokenFire", Kit.Obj<ParticleSystem>("BrokenFire", car, false));
            CarAttack attack = car.AddComponent<CarAttack>();
            Kit.Set(attack, "m_AttackLayer", (LayerMask)(1 | LayerMask.GetMask("Player", "Enemy")));
            // Seen by the camera: a car out of sight neither hurts nor is hurt.
            Kit.Obj<IsRenderedCar>("Body", car).m_IsRender = true;
            return car;
        }

        // The obstacle course on the harbour lot: its start trigger, start point, barriers, mines, two check points.
        static void LifeSegwayCourse()
        {
            SyogaibutuManager course = Kit.Obj<SyogaibutuManager>("SyogaibutuManager");
            Vector3 at = new Vector3(100, 0, 250);
            GameObject start = Kit.Trigger<SegwayStartTrigger>("SegwayStartTrigger", null, at).gameObject;
            GameObject startPoint = Kit.Obj("SegwayStartPoint", course.gameObject);
            startPoint.transform.position = at + new Vector3(0, 0, 2);
            GameObject segway = Kit.Obj<SegwayController>("Segway", course.gameObject).gameObject;
            segway.AddComponent<BoxCollider>();
            segway.tag = "Segway";
            segway.transform.position = at + new Vector3(0, 0, 3);
            course.Segways.Add(segway);
            GameObject[] points = new GameObject[2];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = Kit.Trigger<SyogaibutuCheckPoint>("CheckPoint" + i, course.gameObject, at + new Vector3(0, 0, 20 * (i + 1))).gameObject;
            }
            Kit.Set(course, "StartTrigger", start);
            Kit.Set(course, "StartPoint", new[] { startPoint });
            Kit.Set(course, "Baria", new[] { Kit.Obj("Baria0", course.gameObject) });
            Kit.Set(course, "Jirai", new[] { Kit.Obj("Jirai0", course.gameObject) });
            Kit.Set(course, "CheckPoint", points);
            Kit.Set(course, "BombPoint", new Transform[0]);
            // The course clerk asks whether to play (a talk choice: 1 play, 0 no).
            GameObject clerk = Kit.Obj("SegwayClerk");
            clerk.transform.position = at + new Vector3(2, 0, 0);
            clerk.AddComponent<SegwaySentakuStart>();
        }

        // A sliding door, a swinging door (each opens for who enters its trigger) and the school gate (by the clock).
        static void LifeDoors()
        {
            Door("SchoolDoor", new Vector3(0, 0, 30), DoorOpen.OpenType.Slide);
            Door("GymDoor", new Vector3(10, 0, 30), DoorOpen.OpenType.Rotate);

            KoumonGateManager gate = Kit.Obj<KoumonGateManager>("KoumonGate");
            gate.transform.position = new Vector3(0, 0, 40);
            Kit.Set(gate, "DoorL", Kit.Obj("GateL", gate.gameObject));
            Kit.Set(gate, "DoorR", Kit.Obj("GateR", gate.gameObject));
            gate.SlideLimit = 3f;
        }

        static void Door(string name, Vector3 position, DoorOpen.OpenType type)
        {
            DoorOpen door = Kit.Trigger<DoorOpen>(name, null, position);
            door.openType = type;
            door.moveXYZ = type == DoorOpen.OpenType.Slide ? DoorOpen.XYZ.X : DoorOpen.XYZ.Y;
            Kit.Set(door, "DoorL", Kit.Obj("DoorL", door.gameObject));
            Kit.Set(door, "DoorR", Kit.Obj("DoorR", door.gameObject));
        }

        // The cup ride's stage, the pool floor, a bomb, the breakable house and its angry neighbours, the layer and
        // friction helpers.
        static void LifeProps()
        {
            GameObject cup = Kit.Obj("CupRide");
            cup.transform.position = new Vector3(-50, 0, -50);
            GameObject stage = Kit.Obj("CupStage", cup);
            stage.AddComponent<BoxCollider>();
            stage.AddComponent<CupDodaiColls>().Stage = 0;
            GameObject exitFloor = Kit.Obj("CupExitFloor", cup);
            exitFloor.AddComponent<BoxCollider>();
            exitFloor.AddComponent<CupDodaiColReset>();

            Kit.Trigger<PoolTransformUp>("PoolFloor", null, new Vector3(-30, 1, -30));

            BombEnterTrigger bomb = Kit.Obj<BombEnterTrigger>("Bomb");
            bomb.transform.position = new Vector3(-20, 0, -20);
            bomb.gameObject.AddComponent<SphereCollider>();
            Kit.Set(bomb, "m_AttackLayer", (LayerMask)(1 | LayerMask.GetMask("Player", "Enemy")));
            Kit.Set(bomb, "m_DamageAmount", 30f);

            GameObject house = Kit.Obj("House");
            house.transform.position = new Vector3(-60, 0, 20);
            house.AddComponent<BoxCollider>();
            HouseBreak breaker = house.AddComponent<HouseBreak>();
            Kit.Set(breaker, "DissObj", Kit.Obj("HouseRoof"));
            Kit.Set(breaker, "ObjRigidbody", Kit.Obj("HouseDebris", null, false));
            BuildingBreakManager mob = Kit.Obj<BuildingBreakManager>("BuildingBreakManager");
            GameObject spawn = Kit.Obj("MobSpawnPoint", mob.gameObject);
            spawn.transform.position = new Vector3(-60, 0, 30);
            Kit.Set(mob, "SpawnPoint", spawn.transform);
            Kit.Set(mob, "CharaObj", Kit.Character("AngryMan", mob.gameObject, -1, 0, spawn.transform.position, false, false).gameObject);

            LayerCollisionIgnores ignores = Kit.Obj<LayerCollisionIgnores>("LayerCollisionIgnores");
            ignores.layer = LayerMask.GetMask("Player");
            ignores.ignores = LayerMask.GetMask("Sit", "Sleep");
            GameObject slide = Kit.Obj("IceSlide");
            slide.AddComponent<BoxCollider>().material = new PhysicMaterial { name = "Ice" };
            slide.AddComponent<ColliderToFrictionLess>();
        }

        // A ponytail: two bones under a sway manager, the tip held off by a collider sphere at the head.
        static void LifeSway()
        {
            GameObject hair = Kit.Obj<YureManager>("Ponytail").gameObject;
            hair.transform.position = new Vector3(0, 1.6f, 60);
            GameObject bone = Kit.Obj("HairBone", hair);
            GameObject tip = Kit.Obj("HairTip", bone);
            tip.transform.localPosition = new Vector3(0.3f, 0, 0);
            YureBone spring = bone.AddComponent<YureBone>();
            spring.child = tip.transform;
            Kit.Obj<YureCollider>("Head", hair).radius = 0.1f;

            // A shop-window mannequin walking by bone script (its body seen), which is also a puppet that can lose
            // its balance (its upper animator layers then drop out).
            GameObject doll = Kit.Obj("Mannequin");
            doll.transform.position = new Vector3(3, 0, 60);
            Animator animator = doll.AddComponent<Animator>();
            animator.layerCount = 3;
            RigidbodyCharacterController controller = doll.AddComponent<RigidbodyCharacterController>();
            Kit.Obj<SkinnedMeshRenderer>("Body", doll).isVisible = true;
            GameObject hips = Kit.Obj("Hips", doll);
            GameObject spine = Kit.Obj("Spine", hips);
            GameObject chest = Kit.Obj("Chest", spine);
            GameObject upper = Kit.Obj("UpperChest", chest);
            Kit.Obj("Head", Kit.Obj("Neck", upper));
            foreach (string side in new[] { "Left", "Right" })
            {
                GameObject arm = Kit.Obj(side + "UpperArm", Kit.Obj(side + "Shoulder", upper));
                Kit.Obj(side + "Hand", Kit.Obj(side + "LowerArm", arm));
                Kit.Obj(side + "Foot", Kit.Obj(side + "LowerLeg", Kit.Obj(side + "UpperLeg", hips)));
            }
            doll.AddComponent<BoneScriptAnimation>().animeID = BoneScriptAnimation.AnimeID.Walk1;
            RootMotion.Dynamics.BehaviourPuppet puppet = doll.AddComponent<RootMotion.Dynamics.BehaviourPuppet>();
            puppet.puppetMaster = doll.AddComponent<RootMotion.Dynamics.PuppetMaster>();
            puppet.puppetMaster.targetAnimator = animator;
            Opsive.ThirdPersonController.Integrations.PuppetMaster.PuppetController puppetController = doll.AddComponent<Opsive.ThirdPersonController.Integrations.PuppetMaster.PuppetController>();
            Kit.Set(puppetController, "m_Puppet", puppet);
            Kit.Set(puppetController, "m_Controller", controller);
        }
    }
}
