/*
 * Stands in for a character slot until the real character exists. On its first Update it asks
 * CharaMakeManager to build the character for slot CharaNum, moves its own jet pack onto that
 * character's bones, and copies ability, IK, health, chat and ragdoll settings from its own
 * components onto the new character's matching ones. A placeholder tagged Player then hands player
 * control, camera and shadow to the new character through ChangeChara; otherwise the new character
 * is left as an AI at the placeholder's pose. The placeholder then deactivates itself and
 * schedules WeaponLoadAndDestroyInvoke to restore weapons and destroy it.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using Opsive.ThirdPersonController.Input;
using Opsive.ThirdPersonController.Integrations.EVP;
using RootMotion.FinalIK;
using JetPackFireN;
using UnityEngine.AI;
using UnityEngine.UI;

public class CharaMakeDummy : MonoBehaviour
{

    /// <summary>
    /// Slot index shared by MakeTPC, CharaMakeTPCManager.Characters, the Cname and CnameChange
    /// arrays, SystemManager.ChangeCharacter and weapon loading; for Mixamo models the values 0 and
    /// 1 also choose the boy or girl ragdoll.
    /// </summary>
    [SerializeField] private int CharaNum = 0;

    /// <summary>
    /// Run-once guard for Update; it is set before the null checks below, so an early return is
    /// never retried on a later frame.
    /// </summary>
    private bool Initialize = false;

    void Update()
    {
        //何かで１フレーム待たないと、CharaMakeManagerがNULLと上手く消えない
        if (this.Initialize)
        {
            return;
        }
        this.Initialize = true;

        Debug.Log("CharaMake ChangeChara() 1" + this.name);
        // With no manager the placeholder stays active and idle, because Initialize is already
        // true.
        if (CharaMakeManager.Instance == null)
        {
            return;
        }
        CharaMakeManager.Instance.MakeTPC(CharaNum);
        if (CharaMakeTPCManager.Instance.Characters == null)
        {
            return;
        }
        // Relies on MakeTPC having filled this slot of Characters in the same call.
        GameObject new_Character = CharaMakeTPCManager.Instance.Characters[CharaNum];
        bool MixamoF = SystemManager.Instance.isMixamoModel(new_Character);


        // The lookup below tries these bones in the order Spine, Chest, UpperChest on this
        // placeholder; Bip001_buf (Spine) is the last choice for the parent on the new character.
        HumanBodyBones Bip001 = HumanBodyBones.Spine;
        HumanBodyBones mixamorig_Hips = HumanBodyBones.Chest;
        HumanBodyBones Root = HumanBodyBones.UpperChest;
        //失敗時は背側に設置
        HumanBodyBones Bip001_buf = HumanBodyBones.Spine;

//ジェットパック位置取得
        Animator thisanim = this.GetComponent<Animator>();
        // Only a direct child named "JetPack" under each bone is found, and the first bone that
        // has one wins.
        Transform thisTransform = thisanim.GetBoneTransform(Bip001);
        Transform thisTransformJetPack = thisTransform.Find("JetPack");
        if (thisTransformJetPack == null)
        {
            thisTransform = thisanim.GetBoneTransform(mixamorig_Hips);
            thisTransformJetPack = thisTransform.Find("JetPack");
        }
        if (thisTransformJetPack == null)
        {
            thisTransform = thisanim.GetBoneTransform(Root);
            thisTransformJetPack = thisTransform.Find("JetPack");
        }
        if (thisTransformJetPack == null)
        {
            Debug.LogError("JetPackが見つからない！");
        }

        // Of the original local pose, the scale is reused as is, and the position's x and y are
        // reused only when the jet pack ends up under Spine.
        Vector3 thispos = thisTransformJetPack.transform.localPosition;
        Quaternion thisrot = thisTransformJetPack.transform.localRotation;
        Vector3 thisscale = thisTransformJetPack.transform.localScale;
     

//ジェットパック位置取得
        Animator newAnim = new_Character.GetComponent<Animator>();
        // On the new character the parent is chosen as Chest, then UpperChest, then Spine;
        // flag_Bip records that the Spine fallback was taken.
        Transform tr = newAnim.GetBoneTransform(mixamorig_Hips);
        if (tr == null)
        {
            tr = newAnim.GetBoneTransform(Root);
        }
        bool flag_Bip = false;
        if (tr == null)
        {
            tr = newAnim.GetBoneTransform(Bip001_buf);
            flag_Bip = true;
        }

        if (tr == null)
        {
            Debug.LogError("JetPackのSetParent先Trmが見つからない！");
        }
        // Every local value is overwritten right after reparenting, so the jet pack's world pose
        // before the move does not carry over.
        thisTransformJetPack.SetParent(tr);

        thisTransformJetPack.localScale = thisscale;
        // Default offset in the parent bone's local space, used when neither the Spine case nor a
        // name match below applies.
        thisTransformJetPack.localPosition = new Vector3(0, -1.24f, -0.04f);

        thisTransformJetPack.localRotation = Quaternion.identity;

        // Spine case keeps the original x, raises y by 0.1 and fixes z; an original local position
        // of (0, 0.3, 0.05) becomes (0, 0.4, -0.02).
        if (flag_Bip)
        {
            thisTransformJetPack.localPosition = new Vector3(thispos.x, thispos.y + 0.1f, -0.02f);
            thisTransformJetPack.localRotation = Quaternion.identity;
        }

        // The name checks run last, so they override both the default and the Spine offsets; the
        // "2_" test is checked first and wins over the list below when a name matches both.
        if (new_Character.name.IndexOf("2_") >= 0)
        {

            thisTransformJetPack.localPosition = new Vector3(0, -1.12f, 0.1f);
        }
        else if (
            new_Character.name.IndexOf("enji_otoko") >= 0 ||
            new_Character.name.IndexOf("kickbox (") >= 0 ||
            new_Character.name.IndexOf("kyudo_otoko") >= 0 ||
            new_Character.name.IndexOf("ninja_otoko") >= 0 ||
            new_Character.name.IndexOf("sentai_otoko") >= 0 ||
            new_Character.name.IndexOf("swim_otoko") >= 0 ||
            new_Character.name.IndexOf("taxid") >= 0 ||
            new_Character.name.IndexOf("yoroi") >= 0 ||
            new_Character.name.IndexOf("otoko_shifuku__jaket") >= 0 ||
            new_Character.name.IndexOf("otoko_shifuku__tanpan") >= 0 ||
            new_Character.name.IndexOf("otoko_shifuku__tshirts") >= 0)
        {

            // Only the position changes; scale keeps the value restored above.
            thisTransformJetPack.localPosition = new Vector3(0, -1.14f, 0f);
            thisTransformJetPack.localRotation = Quaternion.identity;
        }


        // Both parts are looked up under the moved jet pack and handed to the new character's Fly,
        // so its flight drives this jet pack.
        JetPackFire jetpackfire = thisTransformJetPack.Find("JetPackFire").GetComponent<JetPackFire>();
        JetPackOpenClose jetpackopenclose = thisTransformJetPack.Find("JetPack").GetComponent<JetPackOpenClose>();


        new_Character.GetComponent<Fly>().SetJetPack(jetpackfire, jetpackopenclose);

        HumanBodyBones tp_RHand = HumanBodyBones.LeftFoot;
        HumanBodyBones tp_LHand = HumanBodyBones.RightFoot;
        CharacterFootsteps tp_foot = this.GetComponent<CharacterFootsteps>();
        CharacterFootsteps tp_foot_t = new_Character.GetComponent<CharacterFootsteps>();
        Sit tp_sit = this.GetComponent<Sit>();
        Sit tp_sit_t = new_Character.GetComponent<Sit>();


        // Unlike the checks above, these use > 0, so "_dog" or "_cat" at the very start of the
        // name does not match; such models and Mixamo models get the fixed Middle1 height, all
        // others copy the placeholder's height.
        if (new_Character.name.IndexOf("_dog") > 0 ||
            new_Character.name.IndexOf("_cat") > 0 ||
            MixamoF == true)
        {
            tp_sit_t.SetHeight(Sit.CharacterHeightTypeID.Middle1);
        } else
        {
            tp_sit_t.SetHeight(tp_sit.GetHeight());
        }
        tp_sit_t.m_TextIndicator = tp_sit.m_TextIndicator;
        tp_sit_t.SetIndicator(tp_sit.GetIndicator());
        tp_sit_t.StartType = tp_sit.StartType;
        tp_sit_t.StopType = tp_sit.StopType;

        // Ride, SegwayRide, Sleep, Carry and EnemyHitTrigger are added to the new character when
        // absent; the other components read in this method must already exist on both objects.
        Ride tp_ride = this.GetComponent<Ride>();
        Ride tp_ride_t = new_Character.GetComponent<Ride>();
        if (tp_ride_t == null)
        {
            tp_ride_t = new_Character.AddComponent<Ride>();
        }

        // Each added or copied interaction ability is bound to the "Action" input.
        tp_ride_t.InputName = "Action";
        tp_ride_t.m_TextIndicator = tp_ride.m_TextIndicator;
        tp_ride_t.SetIndicator(tp_ride.GetIndicator());

        DriveEdyVehicle tp_driveedyvehicle = this.GetComponent<DriveEdyVehicle>();
        DriveEdyVehicle tp_driveedyvehicle_t = new_Character.GetComponent<DriveEdyVehicle>();

        tp_driveedyvehicle_t.m_TextIndicator = tp_driveedyvehicle.m_TextIndicator;
        tp_driveedyvehicle_t.m_VehicleLayer = tp_driveedyvehicle.m_VehicleLayer;
        tp_driveedyvehicle_t.SetIndicator(tp_driveedyvehicle.GetIndicator());

       

        GenericAction tp_SitLay = this.GetComponent<GenericAction>();
        GenericAction tp_SitLay_t = new_Character.GetComponent<GenericAction>();
        // Settings are copied only when the placeholder has a GenericAction, but the target's
        // InputName is set in either case.
        if (tp_SitLay != null)
        {
            tp_SitLay_t.m_TextIndicator = tp_SitLay.m_TextIndicator;
            tp_SitLay_t.m_text = tp_SitLay.m_text;
        }
        if (tp_SitLay != null)
        {
            tp_SitLay_t.SetIndicator(tp_SitLay.GetIndicator());

            tp_SitLay_t.StartType = tp_SitLay.StartType;
            tp_SitLay_t.StopType = tp_SitLay.StopType;
            tp_SitLay_t.StopOnSitEnd = tp_SitLay.StopOnSitEnd;
        }
        tp_SitLay_t.InputName = "Action";


        PickupItem tp_pickup = this.GetComponent<PickupItem>();
        PickupItem tp_pickup_t = new_Character.GetComponent<PickupItem>();

        tp_pickup_t.m_TextIndicator = tp_pickup.m_TextIndicator;
        tp_pickup_t.SetIndicator(tp_pickup.GetIndicator());


        Fly tp_Fly = this.GetComponent<Fly>();
       
        Fly tp_Fly_t = new_Character.GetComponent<Fly>();
        tp_Fly_t.m_FlySpeed = tp_Fly.m_FlySpeed;

        Dive dive = new_Character.GetComponent<Dive>();
        // Sets the new character's minimum dive depth to -0.1.
        dive.SetMinDiveDepth(-0.1f);
        SegwayRide tp_seg = this.GetComponent<SegwayRide>();
        SegwayRide tp_seg_t = new_Character.GetComponent<SegwayRide>();
        if (tp_seg_t == null)
        {
            tp_seg_t = new_Character.AddComponent<SegwayRide>();
        }
        tp_seg_t.m_TextIndicator = tp_seg.m_TextIndicator;
        tp_seg_t.SetIndicator(tp_seg.GetIndicator());
        tp_seg_t.StartType = tp_seg.StartType;
        tp_seg_t.StopType = tp_seg.StopType;
        tp_seg_t.InputName = "Action";


        Sleep tp_slep = this.GetComponent<Sleep>();
        Sleep tp_slep_t = new_Character.GetComponent<Sleep>();
        if (tp_slep_t == null)
        {
            tp_slep_t = new_Character.AddComponent<Sleep>();
        }

      

        tp_slep_t.m_TextIndicator = tp_slep.m_TextIndicator;
        tp_slep_t.SetIndicator(tp_slep.GetIndicator());
        tp_slep_t.StartType = tp_slep.StartType;
        tp_slep_t.StopType = tp_slep.StopType;
        tp_slep_t.InputName = "Action";

        Carry tp_carry = this.GetComponent<Carry>();
        Carry tp_carry_t = new_Character.GetComponent<Carry>();
        if (tp_carry_t == null)
        {
            tp_carry_t = new_Character.AddComponent<Carry>();
        }

        tp_carry_t.m_TextIndicator = tp_carry.m_TextIndicator;
        tp_carry_t.SetIndicator(tp_carry.GetIndicator());
        tp_carry_t.StartType = tp_carry.StartType;
        tp_carry_t.StopType = tp_carry.StopType;
        tp_carry_t.InputName = "Action";

        CharacterIK tp_characterIK = this.GetComponent<CharacterIK>();
        CharacterIK tp_characterIK_t = new_Character.GetComponent<CharacterIK>();
        // Hand IK weight is copied, while head and eye IK weights are forced to zero.
        tp_characterIK_t.SetHandWeight(tp_characterIK.GetHandWeight());
        tp_characterIK_t.SetHeadWeight(0);
        tp_characterIK_t.SetEyesWeight(0);

        ChatEvent tp_chat = this.GetComponent<ChatEvent>();
        ChatEvent tp_chat_t = new_Character.GetComponent<ChatEvent>();
        tp_chat_t.DeepCopy(tp_chat);


        CharacterHealth tp_health = this.GetComponent<CharacterHealth>();
        CharacterHealth tp_health_t = new_Character.GetComponent<CharacterHealth>();
        tp_health_t.MaxHealth = tp_health.MaxHealth;
        tp_health_t.SetDamageSound(tp_health.GetDamageSound());

        Die tp_die = this.GetComponent<Die>();
        Die tp_die_t = new_Character.GetComponent<Die>();
        tp_die_t.m_DieSound = tp_die.m_DieSound;

        CharacterRespawner tp_res = this.GetComponent<CharacterRespawner>();
        // Respawning is turned off on the placeholder here and on the new character below.
        tp_res.enabled = false;

        EnemyHitTrigger tp_ehit = this.GetComponent<EnemyHitTrigger>();
        EnemyHitTrigger tp_ehit_t = new_Character.GetComponent<EnemyHitTrigger>();
        if (tp_ehit_t == null)
        {
            tp_ehit_t = new_Character.AddComponent<EnemyHitTrigger>();
        }
        
        LookAtIK tp_lIK = this.GetComponent<LookAtIK>();
        if (tp_lIK != null)
        {


        }


        CharacterRespawner tp_res_t = new_Character.GetComponent<CharacterRespawner>();
        tp_res_t.enabled = false;

        CharacterStatus ch_stat = new_Character.GetComponent<CharacterStatus>();
        // The display name and its changed variant come from CharaMakeManager's per-slot arrays.
        ch_stat.Name = CharaMakeManager.Instance.Cname[CharaNum];
        ch_stat.NameChange = CharaMakeManager.Instance.CnameChange[CharaNum];
        Debug.Log("CharaName=" + ch_stat.Name);

        // Mixamo models get a shared ragdoll only for slots 0 and 1, so other slots make no
        // RagdollSet call; non-Mixamo models copy the placeholder's RagdollCopy.
        if (MixamoF == true)
        {
            if (CharaNum == 0)
            {
                new_Character.GetComponent<RagdollGenerater>().RagdollSet(SystemManager.Instance.MixamoRagdollBoy);
            } 
            if (CharaNum == 1)
            {
                new_Character.GetComponent<RagdollGenerater>().RagdollSet(SystemManager.Instance.MixamoRagdollGirl);
            }
        } else
        {
            new_Character.GetComponent<RagdollGenerater>().RagdollSet(this.GetComponent<RagdollGenerater>().RagdollCopy);
        }


        // The slot is registered before the branch, so it holds the new character even on the
        // non-player path; ChangeChara sets it again.
        SystemManager.Instance.ChangeCharacter[CharaNum] = new_Character;


        // The placeholder's tag decides whether the new character becomes the controlled player or
        // an AI character.
        if (this.tag == "Player")
        {
            //通常の操作キャラと入れ替える場合
            Debug.Log("CharaMake ChangeChara() 2" + this.name);
            // ChangeChara rewires SystemManager to the new character before ChangeSelectCharacter
            // is called with the same slot.
            ChangeChara(new_Character, CharaNum);
            new_Character.tag = "Player";

            SystemManager.Instance.ChangeSelectCharacter(CharaNum);
   
            //AIは消す。戦闘時にAIは無効化
            new_Character.GetComponent<CharacterAI>().enabled = false;
            // The placeholder's navigation is switched off so it cannot move before it is
            // destroyed.
            this.GetComponent<NavMeshAgent>().enabled = false;
            this.GetComponent<NavMeshAgentBridge>().enabled = false;

        } else
        {
            //通常時
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            new_Character.tag = "Character 1";
            //今は説得可能キャラのみ
            new_Character.GetComponent<CharacterAI>().enabled = true;
            new_Character.GetComponent<CharacterIK>().enabled = false;
            new_Character.GetComponent<ControlFreak2Input>().enabled = false;
            new_Character.GetComponent<ControllerHandler>().enabled = false;
            // The input-off event goes to the placeholder, not to the new character, whose input
            // components are disabled directly above.
            EventHandler.ExecuteEvent(this.gameObject, "OnAllowGameplayInput", false);

            // The agent is disabled before the pose is copied, so the placeholder's world position
            // and rotation are applied without the agent adjusting them.
            new_Character.GetComponent<NavMeshAgent>().updatePosition = false;
            new_Character.GetComponent<NavMeshAgent>().enabled = false;
            new_Character.transform.SetPositionAndRotation(this.transform.position, this.transform.rotation);
            new_Character.GetComponent<CharacterIK>().enabled = false;
            new_Character.GetComponent<InventoryHandler>().enabled = false;
            Debug.Log("CharaMake ChangeChara() 2_2" + this.name + " Tpos=" + this.transform.position + " " +
                new_Character.name + 
                " new_Character.transform=" + new_Character.transform.position +
                " new_Character.transformLpos=" + new_Character.transform.localPosition
                );
        }
       

        Debug.Log("CharaMake ChangeChara() 3" + this.name);
        // The placeholder is deactivated at once but only destroyed after the one-second delay.
        ch_stat.GetShape();
        Invoke("WeaponLoadAndDestroyInvoke", 1.0f);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores held weapons for this slot only while a save is being loaded, refreshes the weapon
    /// shop check, then destroys the placeholder; the jet pack has already been moved away, so it
    /// survives.
    /// </summary>
    void WeaponLoadAndDestroyInvoke()
    {
        if (SaveGameManager.Instance.LoadFlag)
        {
            SaveGameManager.Instance.LoadHasWeapon(CharaNum);
        }
        StudentManager.Instance.WeaponShopCheck();
        Destroy(this.gameObject);
    }
    /// <summary>
    /// ジョブ交換
    /// </summary>
    /// <param name="new_Character">new_Character.</param>
    public void ChangeChara(GameObject new_Character, int CharaNum)
    {
        Animator anim = this.GetComponent<Animator>();
        if (this.GetComponent<ControlFreak2Input>())
        {
            this.GetComponent<ControlFreak2Input>().enabled = false;
        }

        EventHandler.ExecuteEvent(this.gameObject, "OnAllowGameplayInput", false);
        this.GetComponent<ControllerHandler>().enabled = false;
        this.GetComponent<InventoryHandler>().enabled = false;


        // The placeholder stops updating bone transforms while off screen and leaves the Player
        // tag.
        anim.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
        this.tag = "Character 1";
        // m_Character is still the previous character here, so it is the one made kinematic.
        SystemManager.Instance.m_Character.GetComponent<Rigidbody>().isKinematic = true;
        if (this.GetComponent<CharacterStatus>().LookAt)
        {
            if (this.gameObject.HasComponent<LookAtIK>())
            {
                this.GetComponent<LookAtIK>().enabled = true;
            }

        }
        this.GetComponent<CharacterIK>().enabled = false;

        // The pose must be read before m_Character is reassigned below, or the new character would
        // copy its own pose.
        new_Character.transform.localPosition = SystemManager.Instance.m_Character.transform.localPosition;
        new_Character.transform.localRotation = SystemManager.Instance.m_Character.transform.localRotation;
        new_Character.SetActive(true);
        new_Character.tag = "Player";


        // Disabling and enabling the scheduler runs its OnDisable and OnEnable in turn.
        Scheduler scheduler = GameObject.FindObjectOfType<Scheduler>();
        scheduler.enabled = false;
        scheduler.enabled = true;

        // From here on m_Character is the new character, so every later
        // SystemManager.Instance.m_Character call targets it.
        SystemManager.Instance.m_Character = new_Character;
        SystemManager.Instance.m_CharacterController = new_Character.GetComponent<RigidbodyCharacterController>();
        SystemManager.Instance.m_CharacterInventory = new_Character.GetComponent<Inventory>();
        SystemManager.Instance.m_CharacterAnimatorMonitor = new_Character.GetComponent<AnimatorMonitor>();
        SystemManager.Instance.m_CameraController.Character = new_Character;
        SystemManager.Instance.m_CameraController.Anchor = new_Character.transform;
        // On death the camera anchors to the Head bone, and fading is measured from the Chest
        // bone.
        SystemManager.Instance.m_CameraController.DeathAnchor = new_Character.GetComponent<Animator>().GetBoneTransform(HumanBodyBones.Head);
        SystemManager.Instance.m_CameraController.FadeTransform = new_Character.GetComponent<Animator>().GetBoneTransform(HumanBodyBones.Chest);
        SystemManager.Instance.ChangeCharacter[CharaNum] = new_Character;
        

        // The new player's LookAtIK is turned off, while the placeholder's was turned on above
        // when its status asks for LookAt.
        if (SystemManager.Instance.m_Character.HasComponent<LookAtIK>())
        {
            SystemManager.Instance.m_Character.GetComponent<LookAtIK>().enabled = false;
        }

        SystemManager.Instance.m_CharacterAnimatorMonitor.PlayDefaultStates();
        SystemManager.Instance.m_CameraController.ImmediatePosition();
        SystemManager.Instance.m_CharacterStatus = SystemManager.Instance.m_Character.GetComponent<CharacterStatus>();
     
        SystemManager.Instance.m_Character.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;

        // Navigation and AI are disabled so the AI does not steer the player-controlled character.
        if (SystemManager.Instance.m_Character.HasComponent<NavMeshAgentBridge>())
        {
            new_Character.GetComponent<NavMeshAgentBridge>().enabled = false;
            new_Character.GetComponent<NavMeshAgent>().enabled = false;
        }
        if (SystemManager.Instance.m_Character.HasComponent<CharacterAI>())
        {
           SystemManager.Instance.m_Character.GetComponent<CharacterAI>().enabled = false;
        }
        AIAgent tp_ai = this.GetComponent<AIAgent>();
        if (tp_ai != null)
        {
            tp_ai.enabled = false;
        }

        if (SystemManager.Instance.m_Character.GetComponent<ControlFreak2Input>() != null)
        {
            SystemManager.Instance.m_Character.GetComponent<ControlFreak2Input>().enabled = true;
        }


        SystemManager.Instance.m_Character.GetComponent<ControllerHandler>().enabled = true;


        SystemManager.Instance.m_CameraController.Deactivate();
        SystemManager.Instance.m_HealthMonitor.AttachCharacter(SystemManager.Instance.m_Character);
     

        SystemManager.Instance.CameraStateReset();
        SystemManager.Instance.GetSkinnedMeshRenderer();

        SystemManager.Instance.m_Fly = SystemManager.Instance.m_Character.GetComponent<Fly>();
     
        SystemManager.Instance.m_Character.SetActive(true);
        // Transform.Find searches direct children only, so the shadow parent must be a child named
        // "root" or "mixamorig:Hips" at the top of the hierarchy.
        Transform root=SystemManager.Instance.m_Character.transform.Find("root");
        if (root == null)
        {
            root = SystemManager.Instance.m_Character.transform.Find("mixamorig:Hips");
        }
        if (root == null)
        {
            Debug.LogError("見つからない");
        }
        SystemManager.Instance.BlobShadow.transform.SetParent(root.transform);

        // The shadow sits Stature / 100 above its parent; a Stature of 160 gives a local height of
        // 1.6, and the zero scale leaves it at no visible size.
        SystemManager.Instance.BlobShadow.transform.localPosition = new Vector3(0f, SystemManager.Instance.m_CharacterStatus.Stature / 100f, 0);
        SystemManager.Instance.BlobShadow.transform.localRotation = Quaternion.Euler(90, 0, 0);
        SystemManager.Instance.BlobShadow.transform.localScale = new Vector3(0, 0, 0);
        EventHandler.ExecuteEvent(SystemManager.Instance.m_Character, "OnAllowGameplayInput", true);
        // anim is the placeholder's Animator, so the new character's Rigidbody becomes
        // non-kinematic only when that animator is enabled.
        if (anim.enabled == true)
        {
            SystemManager.Instance.m_Character.GetComponent<Rigidbody>().isKinematic = false;
        }
        SystemManager.Instance.m_Character.GetComponent<ControllerHandler>().enabled = true;

        // Hides every active indicator text under the container so no prompt left over from the
        // previous character stays on screen.
        if (SystemManager.Instance.m_AbilityIndicatorTexts != null)
        {
            Text[] texts = SystemManager.Instance.m_AbilityIndicatorTexts.GetComponentsInChildren<Text>();

            for (int i = 0; i < texts.GetLength(0); i++)
            {
                if (texts[i].gameObject.activeSelf == true)
                {

                    texts[i].gameObject.SetActive(false);

                }
            }
        }


    }
}
