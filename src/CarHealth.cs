/*
 * Extends Health for a vehicle. Each Damage call applies the base damage, then shows smoke and
 * fire as health falls. When health reaches zero it destroys the car: it shuts down control, AI,
 * audio and tire effects, releases the occupant and schedules the wreck to be hidden. Heal stops
 * the effects and clears the vehicle's broken flag. Every effect and every destruction step is
 * nested under DamagedEffectON, so with that flag off only base damage and retargeting happen.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Integrations.EVP;

public class CarHealth : Health
{
    public bool DamagedEffectON = false;
    [SerializeField] ParticleSystem DamagedSmoke;
    [SerializeField] ParticleSystem DamagedFire;
    [SerializeField] ParticleSystem BrokenFire;
    AgentController m_AgentController;
    IsRenderedCar m_IsRender;
    protected override void Awake(){
        base.Awake();
        m_AgentController = GetComponent<AgentController>();
        m_IsRender=GetComponentInChildren<IsRenderedCar>();
    }
    public override void Damage(float amount, Vector3 position, Vector3 force, float radius, GameObject attacker, GameObject hitGameObject)
    {
        
        // A car whose IsRenderedCar child reports it is not rendered ignores damage entirely.
        // Without that child, damage always applies.
        if (m_IsRender != null && m_IsRender.m_IsRender == false) return;
        bool wasAlive = IsAlive();
        base.Damage(amount, position, force, radius, attacker, hitGameObject);

        if (DamagedEffectON)
        {
            // With MaxHealth 300, smoke starts below 100 and fire below 30. The isPlaying checks
            // keep later hits from restarting an effect that is already playing.
            if (DamagedSmoke != null && !DamagedSmoke.isPlaying && CurrentHealth < MaxHealth/3)
            {
                DamagedSmoke.Play();
            }
            
            if (DamagedFire != null && !DamagedFire.isPlaying && CurrentHealth < MaxHealth/10)
            {
            DamagedFire.Play();
            }
            // Only the hit that destroys the car runs the destruction steps, not later hits on the wreck.
            if(CurrentHealth <= 0 && wasAlive){
                if(BrokenFire != null){
                    BrokenFire.gameObject.SetActive(true);
                    BrokenFire.Play();
                }
                
                // The destruction steps run only when a CarAttack component exists. The object
                // from Cara.GetAttacker() is handled as the car's occupant.
                CarAttack Cara = GetComponent<CarAttack>();
                if(Cara != null){
                EVP.VehicleController VC = GetComponent<EVP.VehicleController>();

                if(VC != null){
                    VC.enabled = (false);
                    // Heal clears BrokenFlag again.
                    VC.BrokenFlag = true;
                }
                // An occupant with DriveEdyVehicle has that ability stopped. Any other occupant
                // not tagged "Car" is unparented and given a chat line. If still alive, it also
                // gets its animation, collider, physics and controller back and starts running
                // away.
                DriveEdyVehicle DEV = Cara.GetAttacker().GetComponent<DriveEdyVehicle>();

                if(DEV != null){
                    DEV.StopAbility();
                }else if(Cara.GetAttacker().tag != "Car"){
                Cara.GetAttacker().transform.parent = null;
                    // IsDEAD is read once. A dead occupant is only unparented and given the chat
                    // line.
                    bool IsDEAD = Cara.GetAttacker().GetComponent<Health>().CurrentHealth <= 0;
                    if(!IsDEAD)Cara.GetAttacker().GetComponent<Animator>().enabled  = true;
                    if(!IsDEAD)Cara.GetAttacker().GetComponent<Collider>().enabled = true;
                    if(!IsDEAD)Cara.GetAttacker().GetComponent<Rigidbody>().isKinematic = false;
                    if(!IsDEAD)Cara.GetAttacker().GetComponent<RigidbodyCharacterController>().enabled = true;
                    Cara.GetAttacker().GetComponent<ChatEvent>().Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("Oh!My car was broken!"), 4f);
                    if(!IsDEAD)Cara.GetAttacker().GetComponent<CharacterAI>().RunawayStart();
                }
                // AI-driven cars also lose their driver AI and police siren and are hidden after
                // 60 seconds. Other cars are hidden after 60 seconds unless they carry IsMyCar, in
                // which case they stay in the scene.
                AgentController AgentC = GetComponent<AgentController>();
                if(AgentC != null){
                    AgentC.enabled=(false);
                    AICarDriver AICarD = GetComponent<AICarDriver>();
                    if(AICarD != null){
                    AICarD.enabled=(false);
                    }
                    AgentPolice AP = GetComponent<AgentPolice>();
                    if(AP != null){
                        AP.StopSiren();
                        AP.enabled=(false);
                    }
                    // Invoke looks up the method by its string name, so renaming HideAIPatoCar or
                    // HideCar stops the hiding without any error.
                    Invoke("HideAIPatoCar", 60.0f);
                }else{
                    IsMyCar IMC = GetComponent<IsMyCar>();
                    if(IMC == null){
                    Invoke("HideCar", 60.0f);
                    }
                }
                Debug.Log(name+" BattleCntAdd OnDeath" + gameObject.GetInstanceID());
                SystemManager.Instance.BattleCntAdd(gameObject,false);

                USR_AICar uSR = GetComponent<USR_AICar>();
                if(uSR)
                {
                    uSR.enabled = false;
                }
                Cara.enabled=(false);
                // Making the Rigidbody kinematic freezes the wreck in place.
                GetComponent<Rigidbody>().isKinematic=(true);
                var VSI = GetComponent<EVP.VehicleStandardInput>();
                if(VSI!=null) VSI.enabled = false;
                
                var VA = GetComponent<EVP.VehicleAudio>();
                if(VA!=null) VA.enabled = false;
                var VTE = GetComponent<EVP.VehicleTireEffects>();
                if(VTE!=null) VTE.enabled = false;
                }
            }
            // Any hit from a "Player"-tagged attacker points the AgentController at that attacker,
            // at any health.
            if (m_AgentController!=null && attacker.tag == "Player")m_AgentController.target = attacker.transform;
        }
    }
    public void HideCar(){
        gameObject.SetActive(false);
    }
    public void HideAIPatoCar()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Smoke stops only once health rises above a third of MaxHealth, and fire above a tenth.
    /// BrokenFire stops on any heal.
    /// </summary>
    public override void Heal(float amount)
    {
        base.Heal(amount);

        if (DamagedEffectON)
        {

            if (DamagedSmoke != null && DamagedSmoke.isPlaying && CurrentHealth > MaxHealth/3)
            {
                DamagedSmoke.Stop();
            }
            if (DamagedFire != null && DamagedFire.isPlaying && CurrentHealth > MaxHealth/10)
            {
            DamagedFire.Stop();
            }
            if (BrokenFire != null && BrokenFire.isPlaying)
            {
                BrokenFire.Stop();

            }
        }

        EVP.VehicleController VC = GetComponent<EVP.VehicleController>();
        if(VC != null){
            VC.BrokenFlag = false;
        }
        EVP.VehicleAudio VA = GetComponent<EVP.VehicleAudio>();
        if(VA != null){
            // Audio returns only if the VehicleController is enabled. Destruction disables it, so
            // after destruction the audio stays off until the controller is enabled again.
            if(VC.enabled)VA.enabled=(true);
            
        }
        EVP.VehicleTireEffects VTE = GetComponent<EVP.VehicleTireEffects>();
        if(VTE != null){
            VTE.enabled=(true);
        }
    }
}
