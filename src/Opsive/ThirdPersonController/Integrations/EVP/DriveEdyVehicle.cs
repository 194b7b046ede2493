/*
 * Lets the character enter a nearby vehicle, drive it and get out again. CanStartAbility finds the
 * vehicle with a forward raycast and caches its VehicleController and VehicleAudio, and every
 * later method relies on these. AbilityStarted first ejects any non-"Car"-tagged driver recorded
 * in the vehicle's CarAttack. It then calls SwitchControllers(false), which freezes and seats the
 * character and hands physics, input, camera and audio to the vehicle. AbilityStopped calls
 * SwitchControllers(true) to reverse this and makes the vehicle its own CarAttack attacker again,
 * and GetDestinationState picks the driving animation from the seat type or vehicle name.
 */
using System;
using EVP;
using Opsive.ThirdPersonController.Input;
using UnityEngine;

namespace Opsive.ThirdPersonController.Integrations.EVP
{
    using Opsive.ThirdPersonController.Abilities;

    public class DriveEdyVehicle : Ability
    {
        /// <summary>
        /// This is the raycast mask in CanStartAbility, so only colliders on these layers can start
        /// driving.
        /// </summary>
        [Tooltip ("The layer of the vehicle")]
        [SerializeField] public LayerMask m_VehicleLayer;
        /// <summary>
        /// This is the maximum raycast length from the capsule centre, in world units.
        /// </summary>
        [Tooltip ("The distance away from the vehicle that the character can enter the car")]
        [SerializeField] private float m_EnterDistance = 0.75f;
        
        /// <summary>
        /// This is the character's own body, made kinematic while seated.
        /// </summary>
        private Rigidbody m_Rigidbody;
        private PlayerInput m_PlayerInput;
        private CameraHandler m_CameraHandler;
        private CameraController m_CameraController;
        private global::EVP.VehicleCameraController m_VehicleCameraController;
        /// <summary>
        /// CanStartAbility writes this on every raycast hit, including null when the hit object has
        /// no VehicleController. SwitchControllers, GetDestinationState and AbilityStopped all read
        /// it.
        /// </summary>
        public global::EVP.VehicleController m_VehicleController;
        private global::EVP.VehicleAudio m_VehicleAudio;
        private CarSitPoint m_CarSitPoint;
        private Inventory m_Inventory;
        private Sit m_Sit;
        private CharacterStatus m_CharacterStatus;
        private Fly m_Fly;
        /// <summary>
        /// This gates CanStartAbility, and only AllowAbilityStart writes it, setting it to true.
        /// </summary>
        private bool m_CanStartAbility = true;
        
        /// <summary>
        /// Cache the component references.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            m_Rigidbody = GetComponent<Rigidbody>();
            m_PlayerInput = GetComponent<PlayerInput>();
            var cameraObject = Utility.FindCamera(gameObject);
            m_CameraHandler = cameraObject.GetComponent<CameraHandler>();
            m_CameraController = cameraObject.GetComponent<CameraController>();
            // GetComponentInParent searches the camera object itself first, then its parents.
            m_VehicleCameraController = cameraObject.GetComponentInParent<global::EVP.VehicleCameraController>();
            m_CharacterStatus = GetComponent<CharacterStatus>();
            m_Inventory = GetComponent<Inventory>();
            m_Sit = GetComponent<Sit>();
            m_Fly = GetComponent<Fly>();
        }
        
        /// <summary>
        /// Determine if any vehicle is near the current position.
        /// </summary>
        /// <returns></returns>
        public override bool CanStartAbility()
        {
            if ( !m_CanStartAbility )
            {
                Debug.Log("Dvehicle !m_CanStartAbility "+base.name);
                return false;
            }
            
            // The ray can start from the character's center. Add the local height to the new Y position to get the correct center location.
            RaycastHit hit;
            // When the hit collider has a Rigidbody, hit.transform is the Rigidbody's transform,
            // so child colliders of a vehicle body resolve to the vehicle root.
            if ( Physics.Raycast(m_Transform.position + m_Controller.CapsuleCollider.center, m_Transform.forward, out hit, m_EnterDistance, m_VehicleLayer.value) )
            {
                if ( ( m_VehicleController = hit.transform.GetComponent<VehicleController>() ) != null )
                {
                    // Broken vehicles refuse entry, but m_VehicleController has already been
                    // overwritten with the broken vehicle.
                    if( m_VehicleController.BrokenFlag )
                        return false;
                    m_VehicleAudio = m_VehicleController.GetComponent<VehicleAudio>();
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Disable all of the controllers.
        /// </summary>
        protected override void AbilityStarted()
        {
            base.AbilityStarted();
            
            if( m_Fly != null && m_Fly.IsActive)
                m_Fly.StopAbility();
            // The CarAttack attacker records the current occupant. If it is another character
            // rather than something tagged "Car", that character is released: it is unparented,
            // its animation, collider, physics and controller come back, and its AI runs away.
            CarAttack playerAttack = m_VehicleController.GetComponent<CarAttack>();
            if ( playerAttack != null)
            {
                if( playerAttack.GetAttacker().tag !="Car")
                {
                    playerAttack.GetAttacker().transform.SetParent(null);
                    playerAttack.GetAttacker().GetComponent<Animator>().enabled = true;
                    playerAttack.GetAttacker().GetComponent<Collider>().enabled = true;
                    playerAttack.GetAttacker().GetComponent<Rigidbody>().isKinematic = false;
                    playerAttack.GetAttacker().GetComponent<RigidbodyCharacterController>().enabled = true;
                    playerAttack.GetAttacker().GetComponent<ChatEvent>().Chat(Localize.Instance.FindChat("I had my car robbed!"),4f);
                    playerAttack.GetAttacker().GetComponent<CharacterAI>().enabled = true;
                    playerAttack.GetAttacker().GetComponent<CharacterAI>().RunawayStart();
                    playerAttack.GetAttacker().GetComponent<Animator>().cullingMode = AnimatorCullingMode.CullUpdateTransforms;
                }
            }
            SwitchControllers(false);
            SystemManager.Instance.CF2_ChangeButtonVisible_Car();
            SystemManager.Instance.ShowCarSpeed(true);
            SystemManager.Instance.m_Vehicle = m_VehicleController;
            // This is 50 while driving, and AbilityStopped restores it to 40.
            Camera.main.fieldOfView = 50;
            // Because this is an else-if chain, a name containing both "Sports" and "PatoCar" only
            // sets isSportsCar.
            if(m_VehicleController.gameObject.name.IndexOf("Sports")>=0)
            {
                SystemManager.Instance.isSportsCar = true;
            }
            else if(m_VehicleController.gameObject.name.IndexOf("PatoCar")>=0)
            {
                PoliceManager.Instance.KeikanChase(true,gameObject);
            }
        }
        
        public override bool Move()
        {
            return false;
        }
        
        /// <summary>
        /// Either enable or disable the other controllers.
        /// </summary>
        /// <param name="characterActive">Is the character controller active?</param>
        private void SwitchControllers(bool characterActive)
        {
            // characterActive true means on foot and false means driving; defender characters are
            // flagged while driving.
            for( int i=0;i<m_CharacterStatus.GetDefenderCharaNum();i++)
                m_CharacterStatus.DefenderChara[i].GetComponent<CharacterAI>().isDefendCharaDrive = !characterActive;
            // The vehicle body is kinematic while parked, so forces don't move it; its standard
            // input runs only while driving.
            m_VehicleController.gameObject.GetComponent<Rigidbody>().isKinematic = characterActive;
            m_VehicleController.gameObject.GetComponent<global::EVP.VehicleStandardInput>().enabled = !characterActive;
            var attack = m_VehicleController.gameObject.GetComponent<CarAttack>();
            // The attacker is set to this character on both enter and exit; on exit,
            // AbilityStopped then replaces it with the vehicle.
            if( attack != null)
                attack.SetAttacker(gameObject);    
            m_CameraController.enabled = m_CameraHandler.enabled = characterActive;
            // The AI car component has its speed reset and is disabled when the player takes over,
            // and is re-enabled on exit.
            var aiCar = m_VehicleController.gameObject.GetComponent<USR_AICar>();
            if ( aiCar!=null )
            {
                if( characterActive==false )
                    aiCar.ResetSpeed();
                aiCar.enabled = characterActive;
            }
            if( attack != null)
            {
                attack.AttackSwitch( !characterActive ,true);
                attack.enabled = true;
            }
            // This is refreshed on every switch because both branches below read it.
            m_CarSitPoint = m_VehicleController.gameObject.GetComponent<CarSitPoint>();

            if( SystemManager.Instance.BlobShadow != null)
            {
                SystemManager.Instance.BlobShadow.SetActive(characterActive);
            }

            if(m_CharacterStatus.m_MeleeWeapon != null)
            {
                var sphereCollider = m_CharacterStatus.m_MeleeWeapon.gameObject.GetComponent<SphereCollider>();
                if( sphereCollider )
                sphereCollider.enabled = characterActive;
            }
            if (!characterActive)
            {
                // Turning off every collider in the character's hierarchy keeps the seated body
                // from colliding with the car it is parented to.
                m_Controller.CapsuleCollider.enabled = false;
                var colliders = GetComponentsInChildren<Collider>();
                for (int i = 0; i < colliders.Length; ++i) { colliders[i].enabled = false; }
                m_Controller.StopMovement();
                if(m_CarSitPoint!=null)
                {
                    // The seat is chosen by the Sit height type; any type not listed keeps
                    // m_SitPosR.
                    var seatPoint =m_CarSitPoint.m_SitPosR;
                    if(m_Sit.GetHeight() == Sit.CharacterHeightTypeID.CatButler)
                        seatPoint = m_CarSitPoint.m_SitPosR_CatButler;
                    else if(m_Sit.GetHeight() == Sit.CharacterHeightTypeID.Small1)
                        seatPoint = m_CarSitPoint.m_SitPosR_Child;
                    else if(m_Sit.GetHeight() == Sit.CharacterHeightTypeID.Middle2)
                        seatPoint = m_CarSitPoint.m_SitPosR_Girl;
                    else if(m_Sit.GetHeight() == Sit.CharacterHeightTypeID.Middle1)
                        seatPoint = m_CarSitPoint.m_SitPosR;
                    // The character is parented first, then given the seat's rotation, then its
                    // local position is zeroed, so it sits exactly on the seat transform.
                    m_Transform.parent = seatPoint;
                    m_Transform.rotation = seatPoint.rotation;
                    m_Transform.localPosition = Vector3.zero;
                    m_AnimatorMonitor.DetermineStates();
                }
                else
                {
                    // With no sit point, the character becomes a child of the vehicle root and
                    // keeps its current world pose.
                    m_Transform.parent = m_VehicleController.transform;
                }
                // The character camera is parked at the origin while the vehicle camera follows
                // the vehicle.
                m_CameraController.transform.position = Vector3.zero;
                m_CameraController.transform.rotation = Quaternion.identity;
                m_VehicleCameraController.target = m_VehicleController.transform;
            }
            else
            {
                // This runs while the character is still parented, so the step is one unit along
                // the seat's local x axis (scaled by the parent). Once unparented, localPosition
                // becomes world space.
                m_Transform.localPosition = m_Transform.localPosition + new Vector3(1,0,0);
                m_Controller.CapsuleCollider.enabled = true;

                // Only direct children are reactivated.
                for( var i = 0; i < m_Transform.childCount; i++ )
                {
                    m_Transform.GetChild(i).gameObject.SetActive(true);
                }
                m_Transform.parent = null;

                // Only the yaw is kept, so a seat tilt of (10, 90, 5) becomes (0, 90, 0) and the
                // character stands upright.
                Vector3 v = m_Transform.eulerAngles;
                v.x = 0.0f;
                v.z = 0.0f;
                m_Transform.eulerAngles = v;

                m_VehicleCameraController.transform.position = Vector3.zero;
                m_VehicleCameraController.transform.rotation = Quaternion.identity;
                m_CameraController.ImmediatePosition();

                var colliders = GetComponentsInChildren<Collider>();
                for (int i = 0; i < colliders.Length; ++i) { colliders[i].enabled = true;}

                // When the sit point also has a SitObject, the Sit ability under its SitPosition
                // is stopped and the car chat is turned off.
                var sitObj = m_CarSitPoint != null ? m_CarSitPoint.GetComponent<SitObject>() : null;
                if(sitObj != null)
                {
                    var seatedSit = sitObj.SitPosition.GetComponentInChildren<Sit>();
                    if( seatedSit!=null )
                    {
                        seatedSit.StopAbility();
                    }
                    if( attack != null)
                        attack.ChatOFF();
                }
            }
            // The character body is kinematic while seated, so it rides with its parent. The
            // vehicle controller, its audio and the vehicle camera run only while driving;
            // m_VehicleAudio comes from CanStartAbility.
            m_Rigidbody.isKinematic = !characterActive;
            m_VehicleCameraController.enabled = m_VehicleController.enabled = m_VehicleAudio.enabled = !characterActive;
        }

        /// <summary>
        /// Switch back to the character controllers.
        /// </summary>
        protected override void AbilityStopped()
        {
            Debug.Log("Edy AbilityStopped()");
            base.AbilityStopped();
            SwitchControllers(true);
            SystemManager.Instance.CF2_ChangeButtonVisible_Adventure();
            SystemManager.Instance.ShowCarSpeed(false);
            // The siren is switched off on every exit, whatever the vehicle.
            m_VehicleController.gameObject.GetComponent<VehicleTireEffects>().SirenOFF();
            // With the vehicle as its own attacker, AbilityStarted's "Car" tag test decides
            // whether there is a driver to release.
            if( m_VehicleController.GetComponent<CarAttack>() != null)
                m_VehicleController.GetComponent<CarAttack>().SetAttacker(m_VehicleController.gameObject);
            Camera.main.fieldOfView = 40;
        }
        
        /// <summary>
        /// Allow the vehicle ability to start again.
        /// </summary>
        private void AllowAbilityStart()
        {
            m_CanStartAbility = true;
        }

        /// <summary>
        /// Shows or hides the text indicator.
        /// </summary>
        /// <param name="bl">Should the indicator be shown?</param>
        public override void ChangeIndicator( bool bl)
        {
            if( m_TextIndicator != null )
            {
                m_TextIndicator.SetActive(bl);
            }
        }
        
        /// <summary>
        /// Returns the name of the destination state.
        /// </summary>
        /// <param name="layer">The layer index to determine the start state.</param>
        /// <returns>The name of the destination state.</returns>
        public override string GetDestinationState(int layer)
        {
            // The ability doesn't have to move the character the character to a different state.
            if (layer != m_AnimatorMonitor.BaseLayerIndex && layer != m_AnimatorMonitor.UpperLayerIndex) {
                return string.Empty;
            }
            // This applies only when the character's name contains neither "nekoS" nor "Child" and
            // the vehicle has VehicleTireEffects. Seat type or vehicle name is tested in order and
            // the first match wins. For example, seat type Sports on a vehicle named with
            // "Miniban" returns "Drive.drive_kyukyu", because Miniban is checked first.
            var vtef = m_VehicleController.GetComponent<VehicleTireEffects>();
            if( vtef != null && (name.IndexOf("nekoS")==-1) && (name.IndexOf("Child")==-1) )
            {
                if( vtef.seatType == VehicleTireEffects.SeatType.Keitora || m_VehicleController.name.IndexOf("Keitora")>=0)
                {
                    return "Drive.drive_keitora";
                }
                else if( vtef.seatType == VehicleTireEffects.SeatType.Miniban || m_VehicleController.name.IndexOf("Miniban")>=0)
                {
                    return "Drive.drive_kyukyu";
                }
                else if( vtef.seatType == VehicleTireEffects.SeatType.Sports || m_VehicleController.name.IndexOf("Sports")>=0)
                {
                    return "Drive.drive_sports";
                }
            }
            // Return the correct destination state.
            return "Drive.Movement";
        }
    }
}
