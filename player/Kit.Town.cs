using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using Opsive.ThirdPersonController.Input;
using Opsive.ThirdPersonController.Integrations.EVP;
using JetPackFireN;

namespace Player
{
    // The town's repeated shapes: a character with its components, a trigger, a panel, a text.
    public static partial class Kit
    {
        // The bones the scripts ask the Animator for, as children of "root" (a chain: Hips/Spine/Chest/UpperChest/Neck/Head).
        static readonly string[] Chain = { "Hips", "Spine", "Chest", "UpperChest", "Neck", "Head" };

        // A character as the scripts find it: the body ("Mesh" with its IsRendered, "root" with the bones and the
        // jet pack, a BoneScriptAnimation left off as the scripts only ever turn it off), the Opsive controller with its
        // abilities, and the game's status, AI and chat. A playable character (player) takes the touch input instead of
        // the AI.
        public static CharacterStatus Character(string name, GameObject parent, int id, int sex, Vector3 position, bool player = false, bool active = true)
        {
            GameObject g = Obj(name, parent, active);
            g.tag = player ? "Player" : "Character 1";
            g.transform.position = position;

            GameObject mesh = Obj("Mesh", g);
            mesh.AddComponent<SkinnedMeshRenderer>();
            mesh.AddComponent<IsRendered>().m_Character = g;
            GameObject bone = Obj("root", g);
            foreach (string b in Chain) bone = Obj(b, bone);
            GameObject hips = g.transform.Find("root/Hips").gameObject;
            GameObject spine = hips.transform.Find("Spine").gameObject;
            GameObject chest = spine.transform.Find("Chest").gameObject;
            foreach (string b in new[] { "LeftHand", "RightHand", "LeftUpperArm", "RightUpperArm", "LeftLowerArm", "RightLowerArm" }) Obj(b, chest);
            foreach (string b in new[] { "LeftFoot", "RightFoot", "LeftUpperLeg", "RightUpperLeg", "LeftLowerLeg", "RightLowerLeg" }) Obj(b, hips);
            GameObject jet = Obj("JetPack", spine);
            Obj<JetPackFire>("JetPackFire", jet);
            Obj<JetPackOpenClose>("JetPack", jet);

            g.AddComponent<Rigidbody>();
            g.AddComponent<CapsuleCollider>();
            g.AddComponent<Animator>();
            g.AddComponent<BoneScriptAnimation>().enabled = false;
            g.AddComponent<AnimatorMonitor>();
            g.AddComponent<RigidbodyCharacterController>();
            g.AddComponent<CharacterHealth>();
            g.AddComponent<CharacterRespawner>();
            g.AddComponent<Inventory>();
            g.AddComponent<InventoryHandler>();
            g.AddComponent<ItemHandler>();
            g.AddComponent<ControllerHandler>().enabled = player;
            g.AddComponent<CharacterIK>();
            g.AddComponent<CharacterFootsteps>();
            g.AddComponent<NavMeshAgent>();
            g.AddComponent<NavMeshAgentBridge>();
            g.AddComponent<AIAgent>();
            g.AddComponent<RagdollGenerater>();
            g.AddComponent<EnemyHitTrigger>();
            g.AddComponent<Sit>();
            g.AddComponent<Sleep>();
            g.AddComponent<GenericAnime>();
            g.AddComponent<GenericAction>();
            g.AddComponent<Generic>();
            g.AddComponent<Fall>();
            g.AddComponent<Die>();
            g.AddComponent<Dive>();
            g.AddComponent<Swim>();
            g.AddComponent<Fly>();
            g.AddComponent<Ride>();
            g.AddComponent<PickupItem>();
            g.AddComponent<DriveEdyVehicle>();
            g.AddComponent<SegwayRide>();
            g.AddComponent<Carry>();
            if (player) g.AddComponent<ControlFreak2Input>();

            CharacterStatus status = g.AddComponent<CharacterStatus>();
            status.ID = id;
            status.Sex = sex;
            status.Name = g.name;
            g.AddComponent<ChatEvent>();
            g.AddComponent<CharacterAI_Time>();
            g.AddComponent<CharacterAI>().enabled = !player;
            return status;
        }

        // A trigger: an object with a trigger collider and the component T.
        public static T Trigger<T>(string name, GameObject parent, Vector3 position, bool active = true) where T : Component
        {
            GameObject g = Obj(name, parent, active);
            g.transform.position = position;
            g.AddComponent<BoxCollider>().isTrigger = true;
            return g.AddComponent<T>();
        }

        // A seat on the "Sit" layer: a SitObject with the point the character sits on.
        public static SitObject Seat(string name, GameObject parent, Vector3 position, bool active = true)
        {
            GameObject g = Obj(name, parent, active);
            g.transform.position = position;
            g.layer = LayerMask.NameToLayer("Sit");
            g.AddComponent<BoxCollider>();
            SitObject seat = g.AddComponent<SitObject>();
            seat.SitPosition = Obj("SitPosition", g).transform;
            seat.SitPoints = new Transform[0];
            return seat;
        }

        // A UI panel (an Image) under parent.
        public static GameObject Panel(string name, GameObject parent, bool active = true)
        {
            return Ui<Image>(name, parent, active).gameObject;
        }

        // A text on a panel.
        public static Text Label(string name, GameObject parent, string text = "", bool active = true)
        {
            Text t = Ui<Text>(name, parent, active);
            t.text = text;
            return t;
        }
    }
}
