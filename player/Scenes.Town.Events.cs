/*
 * Builds the town's event content in code under one Events root. TownEvents first adjusts the
 * shared SystemManager (TownSystem) with school place boxes and warp points, then calls one
 * builder per event in a fixed order, each making its own root object under Events. Most builders
 * create a manager, place points, props and characters at fixed world positions, and wire them
 * into the manager through Kit.Set with a field name. Small helpers do the repeated work: Npc
 * makes event characters, Point and Points place empty markers, and Freeze, Guest, Prop, Teddy and
 * YakuzaArea each build one kind of piece.
 */
using System.Collections.Generic;
using UnityEngine;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using SWS;

namespace Player
{
    // The town's events and areas: the event managers with their small casts, the area and visibility triggers,
    // the event props. Each manager sits where its code checks the player's position (Mx, My, Mz).
    public static partial class Scenes
    {
        /// <summary>
        /// EventPlaces takes no root and runs first. SchoolClasses runs last and reads
        /// TownStudents.Teacher_Eigo and TownManagers, so both must already be set when this is
        /// called.
        /// </summary>
        static partial void TownEvents()
        {
            // The Events root is made without a parent argument, and every event root below is
            // made as its child.
            GameObject events = Kit.Obj("Events");
            EventPlaces();
            TownAreas(events);
            NightSchool(events);
            RangerShow(events);
            Kateika(events);
            ConvenienceMoth(events);
            Ufo(events);
            Chapel(events);
            SwanBoats(events);
            Sushiya(events);
            YakuzaOffice(events);
            BeachBBQ(events);
            TeddyShow(events);
            RidingClub(events);
            Oodama(events);
            Yuenchi(events);
            SchoolClasses(events);
        }

        // The school's inside and its ground (SystemManager.NowPlace), and the warp points into the events' places.
        static void EventPlaces()
        {
            SystemManager sm = TownSystem;
            // PlaceAreas is copied into a List so the two school boxes can be appended, and the
            // array is written back after both checks. The List constructor throws if PlaceAreas
            // is null.
            var places = new List<SystemManager.PlaceArea>(sm.PlaceAreas);
            // Each box is added only if no area with that PlaceID is in the list yet. An existing
            // SchoolIn box keeps its own bounds, and a second run adds no duplicates.
            if (!places.Exists(a => a.Place == SystemManager.PlaceID.SchoolIn))
            {
                // Min and Max are opposite corners, so SchoolIn spans x 0 to 60, y -1 to 20 and z
                // 60 to 130. The school entrance warp point set below, (25, 0, 70), falls inside
                // that span.
                places.Add(new SystemManager.PlaceArea { Place = SystemManager.PlaceID.SchoolIn, Min = new Vector3(0, -1, 60), Max = new Vector3(60, 20, 130) });
            }
            if (!places.Exists(a => a.Place == SystemManager.PlaceID.SchoolGround))
            {
                // SchoolGround starts at z 131, one unit past SchoolIn's z 130, and spans x 30 to
                // 80 and y -1 to 5. The school gate warp point (50, 0, 135) and the riding club's
                // horse points (40 to 48, 0, 140) fall inside it.
                places.Add(new SystemManager.PlaceArea { Place = SystemManager.PlaceID.SchoolGround, Min = new Vector3(30, -1, 131), Max = new Vector3(80, 5, 160) });
            }
            sm.PlaceAreas = places.ToArray();
            // The warp points are Transforms the SystemManager already holds; only their positions
            // move here. The second-floor point at y 4 matches the night-school seats and the
            // cooking table, which also stand at y 4.
            sm.WarpPointSchlEntrance.position = new Vector3(25, 0, 70);
            sm.WarpPointSchl2F.position = new Vector3(25, 4, 92);
            sm.WarpPointSchlGate.position = new Vector3(50, 0, 135);
            sm.WarpPointPark1.position = new Vector3(-20, 0, -30);
            sm.WarpPointConvenienceStore.position = new Vector3(0, 0, -20);
            sm.WarpPointSushi.position = new Vector3(60, 0, -25);
            sm.WarpPointHarbor.position = new Vector3(-100, 0, -190);
            // The amusement-park warp point lands five units from the teddy show's start trigger
            // at (-100, 0, -60).
            sm.WarpPointYuenchi.position = new Vector3(-100, 0, -55);
        }

        // An event character: a mob without an ID (-1), as the scripts treat those who are nobody's friend.
        // One that waits hidden for its event starts in the scene and hides itself after its first frame
        // (CharacterUnActiveOnStart), so its AI has found its body when the event shows it.
        static GameObject Npc(string name, GameObject parent, Vector3 position, bool active = true)
        {
            GameObject g = Kit.Character(name, parent, -1, 0, position).gameObject;
            // This component is the only difference between the two cases, and callers wire the
            // returned object the same way either way.
            if (!active) g.AddComponent<CharacterUnActiveOnStart>();
            return g;
        }

        /// <summary>
        /// Position is set after parenting and is a world position, so the marker lands at the
        /// given coordinates whatever the parent's own position.
        /// </summary>
        static Transform Point(string name, GameObject parent, Vector3 position)
        {
            GameObject g = Kit.Obj(name, parent);
            g.transform.position = position;
            return g.transform;
        }

        /// <summary>
        /// Makes count points named name0, name1 and so on, starting at from and adding step each
        /// time. For example, Points("EnemyPoint", root, (-20, 0, -35), (2, 0, 0), 3) gives
        /// EnemyPoint0 to EnemyPoint2 at x -20, -18 and -16. A count of 0 returns an empty array,
        /// and a negative count throws when the array is made.
        /// </summary>
        static Transform[] Points(string name, GameObject parent, Vector3 from, Vector3 step, int count)
        {
            var points = new Transform[count];
            for (int i = 0; i < count; i++) points[i] = Point(name + i, parent, from + step * i);
            return points;
        }

        // B17: the camera areas, the school room flags, the shown and hidden groups, the poses and the off-screen pause.
        static void TownAreas(GameObject events)
        {
            GameObject areas = Kit.Obj("Areas", events);
            // The camera's collider, which the camera areas sense.
            TownSystem.m_CameraController.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            // The park trigger sits at the world origin. Its AreaName, Park, is the same name as
            // the VisibleAreaObjs entry added below, which holds the trees and benches.
            EnterArea park = Kit.Trigger<EnterArea>("EnterAreaPark", areas, new Vector3(0, 0, 0));
            park.AreaName = "Park";
            park.num = 1;
            GameObject trees = Kit.Obj("ParkTrees", areas, false);
            GameObject benches = Kit.Obj("ParkBenches", areas, false);
            // VisibleAreaObjs is copied, extended with two entries and written back: Park with two
            // objects and Hoken1F with one. Existing entries keep their places at the front.
            // Unlike the place boxes, these entries are added without checking for an existing
            // name.
            var list = new List<SystemManager.AreaObj>(TownSystem.VisibleAreaObjs);
            list.Add(new SystemManager.AreaObj { Name = "Park", Objs = new[] { trees, benches } });
            GameObject hoken = Kit.Obj("HokenRoom", areas, false);
            list.Add(new SystemManager.AreaObj { Name = "Hoken1F", Objs = new[] { hoken } });
            TownSystem.VisibleAreaObjs = list.ToArray();
            // This trigger stands at (30, 0, 80), inside the SchoolIn box.
            Kit.Trigger<EnterAreaSchl1F4>("EnterAreaSchl1F4", areas, new Vector3(30, 0, 80));

            // The three visibility triggers stand two units apart along x (10, 12 and 14), and the
            // swim trigger stands at 16. Each gets its objects under the field name its own type
            // uses: Obj, Objs and obj.
            EnterVisibleTrigger one = Kit.Trigger<EnterVisibleTrigger>("EnterVisibleTrigger", areas, new Vector3(10, 0, 10));
            Kit.Set(one, "Obj", Kit.Obj("HiddenShelf", areas));
            EnterVisibleTriggerS many = Kit.Trigger<EnterVisibleTriggerS>("EnterVisibleTriggerS", areas, new Vector3(12, 0, 10));
            Kit.Set(many, "Objs", new[] { Kit.Obj("Goods1", areas), Kit.Obj("Goods2", areas) });
            many.UnVisible = true;
            many.OnStartVisible = true;
            EnterTriggerObjActive lamp = Kit.Trigger<EnterTriggerObjActive>("EnterTriggerObjActive", areas, new Vector3(14, 0, 10));
            Kit.Set(lamp, "obj", Kit.Obj("RoomLamp", areas, false));
            Kit.Obj<OnAwakeUnVisible>("OnAwakeUnVisible", areas);
            Kit.Trigger<SwimUnActive>("SwimUnActive", areas, new Vector3(16, 0, 10));

            // A pose that freezes itself, and a walker that pauses while off screen.
            Npc("FrozenPose", areas, new Vector3(-6, 0, 5)).AddComponent<CharacterFreezeOnStart>();
            GameObject walker = Npc("OffScreenWalker", areas, new Vector3(-7, 0, 5));
            // Transform.Find with a plain name searches only direct children. The character Npc
            // returns must have a child named Mesh that carries IsRendered, or this line throws.
            walker.transform.Find("Mesh").GetComponent<IsRendered>().AnimatorStop = true;
            // The Face renderer is made as a new child of the walker, with IsRenderedFace added to
            // it.
            Kit.Obj<SkinnedMeshRenderer>("Face", walker).gameObject.AddComponent<IsRenderedFace>();
        }

        // C1: the night school, 19:00-24:00 with the player in the school: a skeleton that sits at desks and two statues.
        static void NightSchool(GameObject events)
        {
            GameObject root = Kit.Obj("NightSchool", events);
            // The manager gets a parent Transform, two seats, three points, three characters, two
            // freeze triggers and two doors. The seats stand at y 4 and z 90, inside the SchoolIn
            // box.
            HoneoManager honeo = Kit.Obj<HoneoManager>("HoneoManager", root);
            honeo.ParentTrm = Kit.Obj("Honeos", root).transform;
            Kit.Set(honeo, "ObjPoint", new[]
            {
                Kit.Seat("HoneoSeat0", root, new Vector3(22, 4, 90)).transform, Kit.Seat("HoneoSeat1", root, new Vector3(24, 4, 90)).transform
            });
            // Each point's position is reused as its character's start, so a character and its
            // point coincide; for example, Honeo starts at (20, 4, 95).
            Transform hp = Point("HoneoPoint", root, new Vector3(20, 4, 95));
            Transform tp = Point("TyoukokuPoint", root, new Vector3(26, 4, 95));
            Transform bp = Point("BronzePoint", root, new Vector3(30, 0, 70));
            Kit.Set(honeo, "HoneoPoint", hp);
            Kit.Set(honeo, "TyoukokuPoint", tp);
            Kit.Set(honeo, "BronzePoint", bp);
            // Only Honeo is built inactive; the statue and the bronze start shown.
            GameObject skeleton = Npc("Honeo", root, hp.position, false);
            GameObject statue = Npc("Tyoukoku", root, tp.position);
            GameObject bronze = Npc("Bronze", root, bp.position);
            Kit.Set(honeo, "HoneoObj", skeleton);
            Kit.Set(honeo, "TyoukokuObj", statue);
            Kit.Set(honeo, "BronzeObj", bronze);
            // Each freeze trigger stands on the same spot as the character it replaces:
            // HoneoFreeze at HoneoPoint and TyoukokuFreeze at TyoukokuPoint. The bronze has none.
            Kit.Set(honeo, "HoneoFreezeObj", Freeze("HoneoFreeze", root, skeleton, hp.position));
            Kit.Set(honeo, "TyoukokuFreezeObj", Freeze("TyoukokuFreeze", root, statue, tp.position));
            GameObject door = Kit.Obj("BronzeDoor", root);
            // The door's collider is added switched off, and DoorOpen is added to the same object
            // after it.
            door.AddComponent<BoxCollider>().enabled = false;
            door.AddComponent<DoorOpen>();
            Kit.Set(honeo, "BronzeDoor", door);
            Kit.Set(honeo, "DoorSyodouFuusa", Kit.Obj("DoorSyodouFuusa", root));
        }

        // A statue standing in for an enemy until the player touches it.
        static GameObject Freeze(string name, GameObject parent, GameObject enemy, Vector3 position)
        {
            EnemyReplaceTrigger t = Kit.Trigger<EnemyReplaceTrigger>(name, parent, position);
            Kit.Set(t, "ReplaceEnemy", enemy);
            // The trigger's GameObject, not the component, is returned, because the FreezeObj
            // fields receive objects.
            return t.gameObject;
        }

        // C2: the ranger show in the park, 17:30-21:00; the white ranger gets lost and is found at the exit.
        static void RangerShow(GameObject events)
        {
            GameObject root = Kit.Obj("RangerShow", events);
            SentaiManager sentai = Kit.Obj<SentaiManager>("SentaiManager", root);
            Transform wp = Point("RangerWhitePoint", root, new Vector3(-20, 0, -40));
            Transform yp = Point("RangerYellowPoint", root, new Vector3(-18, 0, -40));
            // The white and yellow points stand two units apart at z -40. The three enemy points
            // run x -20, -18 and -16 at z -35.
            Transform[] ep = Points("EnemyPoint", root, new Vector3(-20, 0, -35), new Vector3(2, 0, 0), 3);
            Kit.Set(sentai, "RangerWhiteTrm", wp);
            Kit.Set(sentai, "RangerYellowTrm", yp);
            Kit.Set(sentai, "EnemyTrms", ep);
            GameObject white = Npc("2_sentaiWhite (Mob)", root, wp.position, false);
            GameObject yellow = Npc("RangerYellow", root, yp.position, false);
            Kit.Set(sentai, "RangerWhite", white);
            Kit.Set(sentai, "RangerYellow", yellow);
            var enemies = new GameObject[ep.Length];
            // Every enemy is built inactive on the point with its own index, so Enemy[i] starts at
            // EnemyTrms[i].
            for (int i = 0; i < ep.Length; i++) enemies[i] = Npc("SentaiEnemy" + i, root, ep[i].position, false);
            Kit.Set(sentai, "Enemy", enemies);
            SentaiMaigoExitTrigger exit = Kit.Trigger<SentaiMaigoExitTrigger>("SentaiMaigoExit", root, new Vector3(-30, 0, -60));
            // The exit trigger takes the yellow ranger's ChatEvent, read from the character built
            // above; GetComponent returns null if that character has none.
            Kit.Set(exit, "RangerYellowChat", yellow.GetComponent<ChatEvent>());
        }

        // C3: home economics, the anglerfish on the cooking table (the teacher's schedule calls the manager).
        static void Kateika(GameObject events)
        {
            GameObject root = Kit.Obj("Kateika", events);
            KateikaManager kateika = Kit.Obj<KateikaManager>("KateikaManager", root);
            // The table is placed before its children, and the anglerfish are set by localPosition
            // at (0, 1, 0) and (1, 1, 0). With the table at (28, 4, 92), they stand at world (28,
            // 5, 92) and (29, 5, 92).
            GameObject table = Kit.Obj("CookingTable", root);
            table.transform.position = new Vector3(28, 4, 92);
            var ankous = new GameObject[2];
            for (int i = 0; i < ankous.Length; i++)
            {
                GameObject a = ankous[i] = Kit.Obj("Ankou" + i, table);
                a.transform.localPosition = new Vector3(i, 1, 0);
                a.AddComponent<Rigidbody>();
                // Each anglerfish gets a solid box, a trigger sphere and a capsule that starts
                // disabled, along with Rigidbody, Animator and Health. AnkouAI is added last.
                a.AddComponent<BoxCollider>();
                a.AddComponent<SphereCollider>().isTrigger = true;
                a.AddComponent<CapsuleCollider>().enabled = false;
                a.AddComponent<Animator>();
                a.AddComponent<Health>();
                a.AddComponent<AnkouAI>();
            }
            Kit.Set(kateika, "Ankous", ankous);
            // AnkouEventManager is only created here; nothing is wired into it.
            Kit.Obj<AnkouEventManager>("AnkouEventManager", root);
        }

        // C4: the convenience store full of moths, 15:30-19:30 with the player there.
        static void ConvenienceMoth(GameObject events)
        {
            GameObject root = Kit.Obj("ConvenienceMoth", events);
            GaAI_GotoPoints ga = Kit.Obj<GaAI_GotoPoints>("GaAI_GotoPoints", root);
            ga.GaParentTrm = Kit.Obj("Gas", root).transform;
            // All points surround the store's centre (0, 0, -20), which is also the
            // convenience-store warp point. PosTen is at y 3 and the wall rows are at y 1.
            // PosKabe1 (x -5) and PosKabe2 (x 5) run along z -20 and -18. PosKabe3 (z -25) and
            // PosKabe4 (z -15) run along x 0 and 2. The trailing underscores give names such as
            // PosKabe1_0.
            ga.PosTen = Points("PosTen", root, new Vector3(0, 3, -20), new Vector3(2, 0, 0), 3);
            ga.PosKabe1 = Points("PosKabe1_", root, new Vector3(-5, 1, -20), new Vector3(0, 0, 2), 2);
            ga.PosKabe2 = Points("PosKabe2_", root, new Vector3(5, 1, -20), new Vector3(0, 0, 2), 2);
            ga.PosKabe3 = Points("PosKabe3_", root, new Vector3(0, 1, -25), new Vector3(2, 0, 0), 2);
            ga.PosKabe4 = Points("PosKabe4_", root, new Vector3(0, 1, -15), new Vector3(2, 0, 0), 2);
            Kit.Set(ga, "Max", 3);
            GameObject clerk = Npc("ConveniClerk", root, new Vector3(2, 0, -22));
            // The clerk is the only character here that starts shown, and its greeting is set
            // directly on its ChatEvent.
            clerk.GetComponent<ChatEvent>().str_Aisatu = "Welcome!";
            Kit.Set(ga, "Clerk", clerk);
            GameObject shelf = Kit.Obj("ConveniShelf", root);
            // The shelf's ShopDestroyTrigger goes in as a one-element array.
            Kit.Set(ga, "mShopDestroyTrigger", new[] { shelf.AddComponent<ShopDestroyTrigger>() });

            // The moth template at (0, 2, -20) carries Rigidbody, SphereCollider and Health. Its
            // wing and leg are child objects with SkinnedMeshRenderers. GaAI_Conveni is added
            // after them and is then given both.
            GameObject moth = Kit.Obj("Ga", root);
            moth.transform.position = new Vector3(0, 2, -20);
            moth.AddComponent<Rigidbody>();
            moth.AddComponent<SphereCollider>();
            moth.AddComponent<Health>();
            GameObject wing = Kit.Obj("Wing", moth);
            wing.AddComponent<SkinnedMeshRenderer>();
            GameObject leg = Kit.Obj("Leg", moth);
            leg.AddComponent<SkinnedMeshRenderer>();
            GaAI_Conveni ai = moth.AddComponent<GaAI_Conveni>();
            Kit.Set(ai, "WingObj", wing);
            Kit.Set(ai, "LegObj", leg);
            Kit.Set(ga, "GaObj", moth);
        }

        // C5: the UFO at night (20:00-03:00), anywhere in town.
        static void Ufo(GameObject events)
        {
            GameObject root = Kit.Obj("UFOEvent", events);
            UFOManager ufo = Kit.Obj<UFOManager>("UFOManager", root);
            ufo.ParentTrm = root.transform;
            // Starting at (-50, 40, 50) and stepping by (50, 0, -50), the three random points are
            // (-50, 40, 50), (0, 40, 0) and (50, 40, -50): a diagonal across town at height 40.
            ufo.UFO_RandomPoint = Points("UFO_RandomPoint", root, new Vector3(-50, 40, 50), new Vector3(50, 0, -50), 3);
            // The saucer is made with the false flag under root, which is also the manager's
            // ParentTrm.
            GameObject saucer = Kit.Obj("UFO", root, false);
            saucer.AddComponent<Rigidbody>();
            saucer.AddComponent<SphereCollider>();
            // Its health: UFO_AI's attack stages begin under 1000.
            Kit.Set(saucer.AddComponent<Health>(), "m_MaxHealth", 1000f);
            // Its turrets: the one on the saucer, which attacks, and a second one under it.
            saucer.AddComponent<SimpleTurret>();
            // AddComponent returns the new UFO_AI, so its m_SimpleTurret2 field is set in the same
            // expression to the Turret2 child's SimpleTurret.
            saucer.AddComponent<UFO_AI>().m_SimpleTurret2 = Kit.Obj<SimpleTurret>("Turret2", saucer);
            Kit.Set(ufo, "UFOObj", saucer);
        }

        // C6: the chapel wedding, 18:00-21:00 with the player at the chapel; the bell falls when shot down.
        static void Chapel(GameObject events)
        {
            GameObject root = Kit.Obj("Chapel", events);
            ChapelEventManager chapel = Kit.Obj<ChapelEventManager>("ChapelEventManager", root);
            // The bride and groom stand two units apart at y 6 and start inactive. The guests
            // stand five units further along z, at x 278 and 284 on either side of them.
            Kit.Set(chapel, "Hanayome", Npc("Hanayome", root, new Vector3(280, 6, -100), false));
            Kit.Set(chapel, "Hanamuko", Npc("Hanamuko", root, new Vector3(282, 6, -100), false));
            // Man and Woman are one-element arrays, and each guest comes from Guest, which also
            // gives it a seat.
            Kit.Set(chapel, "Man", new[] { Guest("ChapelMan0", root, new Vector3(278, 6, -95)) });
            Kit.Set(chapel, "Woman", new[] { Guest("ChapelWoman0", root, new Vector3(284, 6, -95)) });
            GameObject bell = Kit.Obj("ChapelBell", root);
            bell.transform.position = new Vector3(281, 20, -105);
            // FreezeAll holds the bell at (281, 20, -105) in place. ChapelBellFallTriger is added
            // after the Rigidbody, the collider and the audio source.
            bell.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            bell.AddComponent<BoxCollider>();
            bell.AddComponent<AudioSource>();
            bell.AddComponent<ChapelBellFallTriger>();
        }

        /// <summary>
        /// Makes an inactive character, plus a seat at the same position named after it with a Seat
        /// suffix, and points its CharacterAI.SitEventObj at that seat. The character must have a
        /// CharacterAI, or the assignment throws.
        /// </summary>
        static GameObject Guest(string name, GameObject parent, Vector3 position)
        {
            GameObject g = Npc(name, parent, position, false);
            g.GetComponent<CharacterAI>().SitEventObj = Kit.Seat(name + "Seat", parent, position);
            return g;
        }

        // C7: the swan boats on the amusement park's pond, 9:00-18:00.
        static void SwanBoats(GameObject events)
        {
            GameObject root = Kit.Obj("SwanBoats", events);
            SwanManager swan = Kit.Obj<SwanManager>("SwanManager", root);
            var boats = new GameObject[3];
            for (int i = 0; i < boats.Length; i++)
            {
                // Boats 0, 1 and 2 are seats at x -200, -195 and -190 on z -120. Each is made with
                // the false flag and has TrophySitCheck on.
                SitObject boat = Kit.Seat("SwanBoat" + i, root, new Vector3(-200 + 5 * i, 0, -120), false);
                boat.TrophySitCheck = true;
                boats[i] = boat.gameObject;
            }
            Kit.Set(swan, "SwanS", boats);
        }

        // C8: the sushi shop, open 11:00-22:00: sit at the counter, order from the chef, be served, eat, pay.
        static void Sushiya(GameObject events)
        {
            GameObject root = Kit.Obj("Sushiya", events);
            SusiyaManager shop = Kit.Obj<SusiyaManager>("SusiyaManager", root);
            ShopEnterTrigger door = Kit.Trigger<ShopEnterTrigger>("SusiyaDoor", root, new Vector3(60, 0, -30));
            // The manager receives the door trigger's Collider, not the trigger component itself.
            Kit.Set(shop, "DoorTrigger", door.GetComponent<Collider>());
            // The SystemManager keeps a sushi door it already has, and only an empty slot takes
            // this one.
            if (TownSystem.SusiyaEnterTrigger == null) TownSystem.SusiyaEnterTrigger = door;
            // This second trigger, two units inside the door, becomes the chef's ShopEnterINPoint
            // below.
            ShopEnterTrigger leave = Kit.Trigger<ShopEnterTrigger>("SusiyaExitPoint", root, new Vector3(60, 0, -28));

            // The chef starts inactive. It is wired as the manager's IppeiObj and also carries the
            // chat, the order event and the exit event.
            GameObject chef = Npc("Ippei", root, new Vector3(60, 0, -36), false);
            Kit.Set(shop, "IppeiObj", chef);
            ChatEvent chat = chef.GetComponent<ChatEvent>();
            chat.ShopMember = true;
            chat.ComeNearTalk = true;
            chat.SitNearTalk = true;
            chat.SitNearOrder = true;
            chat.str_Aisatu = "Irasshai!";
            chat.str_SitNearTalk = "What will you have?";
            chat.str_SentakuTitie = "Order";
            // The four menu strings go in as str_Sentaku, with str_SentakuTitie as their title.
            chat.str_Sentaku = new[] { "Tokujou 2800", "Jou 2000", "Nami 1200", "Omakase" };
            chat.ShopEnterINPoint = leave;
            // EventSusiya is added to the chef before the two UnityEvents are built, because each
            // listener is a method on it: a menu choice calls EventSusiSet and leaving the shop
            // calls EventExitShop.
            EventSusiya susiya = chef.AddComponent<EventSusiya>();
            var order = new EventSentaku();
            order.AddListener(susiya.EventSusiSet);
            Kit.Set(chat, "m_EventSentaku", order);
            var exit = new EventExitShop();
            exit.AddListener(susiya.EventExitShop);
            Kit.Set(chat, "m_EventExitShop", exit);

            // The counter seat at z -33 lies between the chef at -36 and the door at -30. The
            // plate at (60, 1, -34) stands between the seat and the chef.
            Kit.Seat("SusiyaSeat", root, new Vector3(60, 0, -33));
            GameObject plate = Kit.Obj("SusiPlate", root);
            plate.transform.position = new Vector3(60, 1, -34);
            plate.AddComponent<BoxCollider>().isTrigger = true;
            susiya.SusiPosition = new[] { plate.transform };
            // All eight sushi pieces are made with the false flag under SusiSetAll. Each is also
            // set on EventSusiya under its own name.
            GameObject all = Kit.Obj("SusiSetAll", plate, false);
            foreach (string name in new[] { "SusiSet_Susigeta", "SusiSet_Susi", "SusiSet_TokuJou", "SusiSet_Jou", "SusiSet_Nami", "SusiSet_WasabiYama", "SusiSet_WasabiGunkan", "SusiSet_SakanaHone" })
            {
                Kit.Set(susiya, name, Kit.Obj(name, all, false));
            }
            Kit.Set(susiya, "SusiSetAll", all);
            // This Find depends on the loop above having already made SusiSet_Susi. The same
            // object then goes to both SusiEatTrigger.SushiObj and SusiEat.Susi.
            GameObject susi = all.transform.Find("SusiSet_Susi").gameObject;
            SusiEatTrigger eat = plate.AddComponent<SusiEatTrigger>();
            Kit.Set(eat, "SushiObj", susi);
            Kit.Set(susiya, "m_SusiEatTrigger", eat);
            Kit.Set(plate.AddComponent<SusiEat>(), "Susi", susi);
        }

        // C9: the yakuza office: the patrol at the gate, the hall, the office, the cells and the boss's room.
        static void YakuzaOffice(GameObject events)
        {
            GameObject root = Kit.Obj("YakuzaOffice", events);
            // The manager sits on its own trigger box at (150, 0, 150). The rooms lie at rising z
            // from there: the hall at z 160, the office at 170, the cells at y -3 and the boss's
            // room at 180, y 3.
            GameObject hall = Kit.Obj("YakuzaEventManager", root);
            hall.transform.position = new Vector3(150, 0, 150);
            hall.AddComponent<BoxCollider>().isTrigger = true;
            YakuzaEventManager yakuza = hall.AddComponent<YakuzaEventManager>();
            // The outside, entrance and cell spawn lists are empty arrays rather than null. Only
            // the hall (four points, z 160 to 169), the office (two) and the boss's room (two)
            // have spawn points.
            yakuza.SpawnPointOut = new Transform[0];
            yakuza.SpawnPointGenkan = new Transform[0];
            yakuza.SpawnPointHiroma = Points("SpawnPointHiroma", root, new Vector3(150, 0, 160), new Vector3(0, 0, 3), 4);
            yakuza.SpawnPointJimusyo = Points("SpawnPointJimusyo", root, new Vector3(160, 0, 170), new Vector3(2, 0, 0), 2);
            yakuza.SpawnPointRouya = new Transform[0];
            yakuza.SpawnPointKumityouShitsu = Points("SpawnPointKumityo", root, new Vector3(170, 3, 180), new Vector3(2, 0, 0), 2);
            // The patrol's template: its copies walk a round of the office's corners.
            CharacterAI patrol = Npc("Negai", root, new Vector3(150, 0, 140)).GetComponent<CharacterAI>();
            // The patrol's corners, (140, 140), (180, 140), (180, 190) and (140, 190), enclose
            // every spawn point and area trigger built here except the outside trigger at z 130.
            patrol.Patrol = true;
            patrol.PatrolPoint = new[]
            {
                Point("YakuzaPatrol0", root, new Vector3(140, 0, 140)), Point("YakuzaPatrol1", root, new Vector3(180, 0, 140)),
                Point("YakuzaPatrol2", root, new Vector3(180, 0, 190)), Point("YakuzaPatrol3", root, new Vector3(140, 0, 190))
            };
            Kit.Set(yakuza, "YakuzaObj", patrol.gameObject);
            // The boss stands beside the boss's room spawn points, and the one cell occupant
            // stands at y -3. Both start shown, as the patrol template does.
            yakuza.KumityouObj = Npc("Kumityou", root, new Vector3(172, 3, 182));
            Kit.Set(yakuza, "YakuzaObj_Rouya", new[] { Npc("YakuzaRouya0", root, new Vector3(165, -3, 170)) });
            // The katana carries a Respawner and is the only weapon in the list.
            GameObject katana = Kit.Obj("YakuzaKatana", root);
            katana.AddComponent<Respawner>();
            Kit.Set(yakuza, "YakuzaWeapons", new[] { katana });
            // Each room's Enter trigger stands two units before its spawn row (158 against 160,
            // for example). The hall also has an Exit trigger at z 156. Out has only an Exit
            // trigger, at z 130.
            YakuzaArea("YakuzaAreaHiroma", root, YakuzaEventManager.Place.Hiroma, YakuzaEventAreaTrigger.TriggerType.Enter, new Vector3(150, 0, 158));
            YakuzaArea("YakuzaAreaJimusyo", root, YakuzaEventManager.Place.Jimusyo, YakuzaEventAreaTrigger.TriggerType.Enter, new Vector3(160, 0, 168));
            YakuzaArea("YakuzaAreaRouya", root, YakuzaEventManager.Place.Rouya, YakuzaEventAreaTrigger.TriggerType.Enter, new Vector3(165, -3, 168));
            YakuzaArea("YakuzaAreaKumityo", root, YakuzaEventManager.Place.Kumityo, YakuzaEventAreaTrigger.TriggerType.Enter, new Vector3(170, 3, 178));
            YakuzaArea("YakuzaAreaHiromaExit", root, YakuzaEventManager.Place.Hiroma, YakuzaEventAreaTrigger.TriggerType.Exit, new Vector3(150, 0, 156));
            YakuzaArea("YakuzaAreaOut", root, YakuzaEventManager.Place.Out, YakuzaEventAreaTrigger.TriggerType.Exit, new Vector3(150, 0, 130));
        }

        static void YakuzaArea(string name, GameObject parent, YakuzaEventManager.Place area, YakuzaEventAreaTrigger.TriggerType type, Vector3 position)
        {
            // Sets the trigger's place and its Enter or Exit type; the trigger itself is not
            // returned.
            YakuzaEventAreaTrigger t = Kit.Trigger<YakuzaEventAreaTrigger>(name, parent, position);
            t.Area = area;
            t.triggerType = type;
        }

        // C10: the barbecue on the beach, 17:30-20:00 with the player on the beach.
        static void BeachBBQ(GameObject events)
        {
            GameObject root = Kit.Obj("BeachBBQ", events);
            BeachBBQManager bbq = Kit.Obj<BeachBBQManager>("BeachBBQManager", root);
            // The parasols and the KusiSet objects come in pairs five units apart along x. Each
            // KusiSet object stands two units past its parasol in z, at height 1. The two guests
            // stand beside them and start inactive.
            Kit.Set(bbq, "ParasolSet", new[] { Prop("Parasol0", root, new Vector3(-100, 0, -200)), Prop("Parasol1", root, new Vector3(-95, 0, -200)) });
            Kit.Set(bbq, "KusiSet", new[] { Prop("Kusi0", root, new Vector3(-100, 1, -198)), Prop("Kusi1", root, new Vector3(-95, 1, -198)) });
            Kit.Set(bbq, "Human", new[] { Npc("BBQMan0", root, new Vector3(-101, 0, -197), false), Npc("BBQWoman0", root, new Vector3(-96, 0, -197), false) });
        }

        static GameObject Prop(string name, GameObject parent, Vector3 position)
        {
            // Unlike Point, this passes the false flag and returns the GameObject. Its position is
            // set after parenting, so it is a world position.
            GameObject g = Kit.Obj(name, parent, false);
            g.transform.position = position;
            return g;
        }

        // C11: the teddy show at the amusement park: the lights go down and the teddies dance in.
        static void TeddyShow(GameObject events)
        {
            GameObject root = Kit.Obj("TeddyShow", events);
            // The start trigger at (-100, 0, -60) has begin points ten units to either side in x,
            // at z -70. Both teddies start inactive at (-100, 0, -75). The light-reset trigger
            // stands at z -40.
            Event_TeddyShowBegin show = Kit.Trigger<Event_TeddyShowBegin>("Event_TeddyShowBegin", root, new Vector3(-100, 0, -60));
            Kit.Set(show, "BeginPointL", Point("TeddyBeginPointL", root, new Vector3(-110, 0, -70)));
            Kit.Set(show, "BeginPointR", Point("TeddyBeginPointR", root, new Vector3(-90, 0, -70)));
            Kit.Set(show, "TeddyB", Teddy("TeddyB", root));
            Kit.Set(show, "TeddyP", Teddy("TeddyP", root));
            Kit.Trigger<Event_TeddyShowExitLightReset>("Event_TeddyShowExitLightReset", root, new Vector3(-100, 0, -40));
        }

        static GameObject Teddy(string name, GameObject parent)
        {
            GameObject g = Npc(name, parent, new Vector3(-100, 0, -75), false);
            // TestTeddyDanceGenericStart goes on the character's Mesh child; if that child is
            // missing, Find returns null and this line throws. AI_SpeedUpTrigger goes on the root.
            g.transform.Find("Mesh").gameObject.AddComponent<TestTeddyDanceGenericStart>();
            g.AddComponent<AI_SpeedUpTrigger>();
            return g;
        }

        // C12: the riding club's horses on the school ground, 15:00-19:00.
        static void RidingClub(GameObject events)
        {
            GameObject root = Kit.Obj("RidingClub", events);
            RidingClubManager riding = Kit.Obj<RidingClubManager>("RidingClubManager", root);
            // The three horse points stand at x 40, 44 and 48 on z 140, inside the SchoolGround
            // box. The one Horse object gets Rigidbody and RideableObject before it is handed to
            // the manager.
            Kit.Set(riding, "Point_Horse", Points("Point_Horse", root, new Vector3(40, 0, 140), new Vector3(4, 0, 0), 3));
            GameObject horse = Engine.Prefab("Horse");
            horse.AddComponent<Rigidbody>();
            horse.AddComponent<RideableObject>();
            Kit.Set(riding, "Horse", horse);
        }

        // C13: big-ball soccer on the field: a start trigger, two goals, bombs from the stands.
        static void Oodama(GameObject events)
        {
            GameObject root = Kit.Obj("Oodama", events);
            OodamaManager oodama = Kit.Obj<OodamaManager>("OodamaManager", root);
            Kit.Set(oodama, "StartTrigger", Kit.Obj("OodamaStartTrigger", root));
            // The player's start point only: class 2-2's players start from its list's slot 1 on, which this cast leaves
            // empty (its girl and boy are slots 0 and 8); their first point stands on the field alone.
            Kit.Set(oodama, "StartPoint", new[] { Point("OodamaStartPoint0", root, new Vector3(120, 0, 270)).gameObject });
            Point("OodamaStartPoint1", root, new Vector3(124, 0, 270));
            // The goals at z 330 (A) and z 210 (B) lie 60 units to either side of the start
            // points' z 270, all on x 120. The bomb points stand at x 100, 110 and 120, height 5,
            // on z 250.
            Kit.Set(oodama, "BombPoint", Points("BombPoint", root, new Vector3(100, 5, 250), new Vector3(10, 0, 0), 3));
            // The bomb template carries Rigidbody, SphereCollider, Grenade and BombTimer before it
            // goes to the manager.
            GameObject bomb = Engine.Prefab("OodamaBomb");
            bomb.AddComponent<Rigidbody>();
            bomb.AddComponent<SphereCollider>();
            bomb.AddComponent<Grenade>();
            bomb.AddComponent<BombTimer>();
            Kit.Set(oodama, "Bomb", bomb);
            Kit.Set(Kit.Trigger<SoccerGoalTrigger>("SoccerGoalA", root, new Vector3(120, 0, 330)), "goal", SoccerGoalTrigger.GoalAB.A);
            Kit.Set(Kit.Trigger<SoccerGoalTrigger>("SoccerGoalB", root, new Vector3(120, 0, 210)), "goal", SoccerGoalTrigger.GoalAB.B);
        }

        // C14: the amusement rides: the coffee cups' speed switch, the coaster, the ferris wheel.
        static void Yuenchi(GameObject events)
        {
            GameObject root = Kit.Obj("Yuenchi", events);
            AnimeRotate cups = Kit.Obj<AnimeRotate>("CoffeeCup", root);
            cups.transform.position = new Vector3(-110, 0, -150);
            // The cups' Animator is a child of the cup object. The speed switch two units away
            // gets the AnimeRotate and a one-element Animator array, and its Max is 20.
            Animator cupsAnime = Kit.Obj<Animator>("CoffeeCupAnime", cups.gameObject);
            YuenchiSwitchSpeedTrigger speed = Kit.Trigger<YuenchiSwitchSpeedTrigger>("CoffeeCupSpeedSwitch", root, new Vector3(-112, 0, -150));
            Kit.Set(speed, "m_AnimeRotate", cups);
            Kit.Set(speed, "Aclips", new[] { cupsAnime });
            speed.Max = 20;

            YuenchiWayPointEvent coaster = Kit.Obj<YuenchiWayPointEvent>("JetCoaster", root);
            PathManager path = Kit.Obj<PathManager>("JetCoasterPath", root);
            // Starting at (-200, 0, -185) and stepping by (10, 5, 0), the waypoints stand at x
            // -200, -190 and -180 and heights 0, 5 and 10. Each of the two cars is a seat whose
            // splineMove uses this path, with onStart set.
            path.waypoints = Points("JetCoasterWay", root, new Vector3(-200, 0, -185), new Vector3(10, 5, 0), 3);
            var cars = new GameObject[2];
            for (int i = 0; i < cars.Length; i++)
            {
                cars[i] = Kit.Seat("coaster" + i, root, new Vector3(-200 - 2 * i, 0, -185)).gameObject;
                splineMove move = cars[i].AddComponent<splineMove>();
                move.pathContainer = path;
                move.onStart = true;
                // Exactly three empty UnityEvents are made, the same count as the path's
                // waypoints, so index 2 exists. The stop listener goes on that third event, and
                // JetBoat receives both cars after the loop.
                move.events = new List<UnityEngine.Events.UnityEvent> { new(), new(), new() };
                move.events[2].AddListener(coaster.OnJetCoasterStop);
            }
            coaster.JetBoat = cars;

            AnimeRotate wheel = Kit.Obj<AnimeRotate>("Kanransya", root);
            wheel.transform.position = new Vector3(-142, 20, -120);
            // The gondola seat is a child of the wheel and sits ten units below the wheel's y of
            // 20. It has TrophySitCheck on, like the swan boats.
            Kit.Seat("KanransyaGondola", wheel.gameObject, new Vector3(-142, 10, -120)).TrophySitCheck = true;
        }

        // C15: the school's club and class scenes: the basketball, the ballet, the group gymnastics, the blackboards.
        static void SchoolClasses(GameObject events)
        {
            GameObject root = Kit.Obj("SchoolClasses", events);
            BasketManager basket = Kit.Obj<BasketManager>("BasketManager", root);
            // The basketball gets Rigidbody and SphereCollider before it goes to BasketManager.
            // The ballet and group gymnastics managers are only created.
            GameObject ball = Engine.Prefab("BasketBall");
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<SphereCollider>();
            Kit.Set(basket, "BasketBall", ball);
            Kit.Obj<BalletManager>("BalletManager", root);
            Kit.Obj<KumitaisouManager>("KumitaisouManager", root);
            SchoolItagakiManager itagaki = Kit.Obj<SchoolItagakiManager>("SchoolItagakiManager", root);
            // The six board positions stand at (20, z 100) and stack by 4 from y 1: 1, 5, 9, 13,
            // 17 and 21.
            itagaki.ItagakiPos = Points("ItagakiPos", root, new Vector3(20, 1, 100), new Vector3(0, 4, 0), 6);
            // The boards hang on one holder, which writing puts at the room's board place.
            GameObject boards = Kit.Obj("Itagaki", root);
            foreach (string subject in new[] { "Itagaki_Eigo", "Itagaki_Sugaku", "Itagaki_Kokugo" })
            {
                GameObject board = Kit.Obj(subject, boards);
                // Each subject board gets two text renderers, suffixed 0 and 1 and made with the
                // false flag, and is set on the manager under its own name.
                for (int i = 0; i < 2; i++) Kit.Obj<MeshRenderer>(subject + "Text" + i, board, false);
                Kit.Set(itagaki, subject, board);
            }

            // The English teacher's timetable: to the school gate at 7:00; at 8:30 class 1-1's lesson, a line written on
            // the English board at each of two spots in room 1-1 (x left of -10 on the ground floor); at 12:00 the boards
            // are wiped.
            Transform[] spots = Points("Itagaki1_1Spot", root, new Vector3(-24, 0, 1), new Vector3(0, 0, 2), 2);
            // The lesson starts at the first of the two spots, (-24, 0, 1), and has both spots, z
            // 1 and 3, as its PatrolPoint.
            CharacterAI_Time.NextMove teach = Move("Teach1_1", CharacterAI.MoveMode.Itagaki, spots[0]);
            teach.PatrolPoint = spots;
            Transform eigo = boards.transform.Find("Itagaki_Eigo");
            // The loop above gave the English board no other children, so GetChild(0) and
            // GetChild(1) are its Text0 and Text1 in creation order: one line for each spot.
            teach.GameObjects = new[] { eigo.GetChild(0).gameObject, eigo.GetChild(1).gameObject };
            // The wipe has no points to walk: it may begin while the last line is still being written.
            CharacterAI_Time.NextMove wipe = Move("ItagakiRemoveAll", CharacterAI.MoveMode.Action, null, CharacterAI.ActionMode.None, CharacterAI.ActionMode.ItagakiRemoveAll);
            // The wipe gets an empty array, not null.
            wipe.PatrolPoint = new Transform[0];
            // The three blocks chain from 7:00 to 13:00, each ending where the next begins (8:30,
            // then 12:00). The gate point is found by path under TownManagers, and Find returns
            // null if that path is missing.
            TownStudents.Teacher_Eigo.AddComponent<CharacterAI_Set>().AItime = new[]
            {
                Block(root, "TeacherGotoSchool", 7, 0, 8, 30, Move("GotoSchool", CharacterAI.MoveMode.Goto, TownManagers.transform.Find("Schedules/SchoolGatePoint"))),
                Block(root, "Teach1_1", 8, 30, 12, 0, teach),
                Block(root, "Wipe1_1", 12, 0, 13, 0, wipe),
            };
        }
    }
}
