/*
 * Vehicle collision handler. Each qualifying hit may knock a rider off a Segway, play a
 * rate-limited impact sound and a driver chat line, then schedule a passenger line. Finally it
 * passes damage equal to the squared relative speed to the inherited Collide, unless the vehicle
 * counts as not moving. SetAttacker picks the originator whose ChatEvent speaks, and ChatOFF
 * undoes the passenger chat setup.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using System.Collections.Generic;

public class CarAttack : DestructableS
{
    [Tooltip("The layers that the melee attack can hit")]
    [SerializeField] protected LayerMask m_AttackLayer;

    [SerializeField]
    private bool ON = true;
    [SerializeField]
    private bool AlwaysON;

    [SerializeField]
    [Tooltip("Should the projectile be destroy when it collides with another object?")]
    protected bool m_DestroyOnCollision;
    [SerializeField]
    protected AudioClip m_DefaultImpactSound;
    public string ImpactSoundName;

    private HashSet<Health> m_HitList = new HashSet<Health>();
    private float m_LastAttackTime;

    private EVP.VehicleController m_VehicleController;
    private AICarDriver m_AICarDriver;
    private RideableObject m_RidableObject;
    private RigidbodyCharacterController m_RigidbodyCC;
    private Rigidbody m_Rigidbody;

    /// <summary>
    /// All colliders on this object, cached in Start; AttackSwitch enables or disables them
    /// together.
    /// </summary>
    private Collider[] m_Colliders;

    /// <summary>
    /// The Time.time of the last impact sound, so sounds and chats
    /// play at most once per 0.5 s.
    /// </summary>
    private float LastImpactSoundTime;
    private ChatEvent m_ChatEvent;
    public ChatEvent Passenger_ChatEvent;
    /// <summary>
    /// The passenger's own ChatOffsetY, saved before PassengerChat forces it to -0.5, so ChatOFF
    /// can restore it.
    /// </summary>
    private float PassengerChatOffsetYBU;
    private IsRenderedCar m_IsRender;

    void Start()
    {
        m_VehicleController = GetComponent<EVP.VehicleController>();
        m_AICarDriver = GetComponent<AICarDriver>();
        m_Rigidbody = GetComponent<Rigidbody>();

        // With no originator assigned, the vehicle itself counts as the attacker.
        if (m_Originator == null)
        {
            m_Originator = gameObject;
        }
        m_Colliders = GetComponents<Collider>();


        // Cache the required components.
        m_RidableObject = GetComponent<RideableObject>();
        // The controller is only fetched for rideable objects, because the movement check only
        // reads it when m_RidableObject is set.
        if (m_RidableObject != null) {
            m_RigidbodyCC = GetComponent<RigidbodyCharacterController>();
        }
        // OnCollisionEnter reads this without a null check, so the car needs an IsRenderedCar on
        // itself or a child.
        m_IsRender = GetComponentInChildren<IsRenderedCar>();
    }

    /// <summary>
    /// m_on gates sounds, chats and damage, while col_on separately toggles every cached collider;
    /// if called before Start, only ON changes.
    /// </summary>
    public void AttackSwitch(bool m_on, bool col_on) {
        ON = m_on;
        if (m_Colliders != null) {
            for (int i = 0; i < m_Colliders.GetLength(0); i++) {
                m_Colliders[i].enabled = col_on;
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Hits are ignored while the component is disabled, switched off, or the car isn't
        // rendered.
        if (!enabled || !ON || !m_IsRender.m_IsRender) { return; }

        // Ignore the collision if it isn't a part of the attack layer.
        if (!Utility.InLayerMask(collision.gameObject.layer, m_AttackLayer.value)) { return; }
        Debug.Log("CarAttack " + name + " col" + collision.collider.tag);

        // This runs before the sound throttle and the speed check, so even a slow touch stops a
        // rider's ride, ragdolls them with 5.0f and pushes them up with a 10-unit impulse.
        if (collision.gameObject.tag == "Segway" ) {      
            SegwayController _segway = collision.gameObject.GetComponent<SegwayController>();
            if (_segway.enabled && _segway.RidingCharacter != null) {
                GameObject _chara = _segway.RidingCharacter;
                _chara.GetComponent<Opsive.ThirdPersonController.Abilities.SegwayRide>().StopAbility();
                _chara.GetComponent<RagdollGenerater>().RagdollON(5.0f);
                _chara.GetComponent<Rigidbody>().AddForce(new Vector3(0, 10, 0), ForceMode.Impulse);
            }
        }


        AudioClip audioClip = m_DefaultImpactSound;
        if (audioClip != null) {

            // Example: hits at 10.2 s, 10.5 s and 10.8 s play at 10.2 and 10.8 only, because 0.3 s
            // is under the limit.
            if (Time.time - LastImpactSoundTime > 0.5f) {
                LastImpactSoundTime = Time.time;

                // Plays at the struck object's position, not the contact point, using
                // SoundManager's se volume.
                AudioSource.PlayClipAtPoint(audioClip, collision.gameObject.transform.position, SingletonMonoBehaviour<SoundManager>.Instance.volume.se);

                if (m_Originator != null) {

                    // The driver speaks only when the struck collider is tagged Car; its ChatEvent
                    // is fetched once and cached.
                    if (collision.collider.tag == "Car") {     
                        if (m_ChatEvent == null) {
                            m_ChatEvent = m_Originator.GetComponent<ChatEvent>();
                        }
                        if (m_ChatEvent != null) {
                            // Random.Range with ints excludes the upper bound, so ra is 0 to 4 and
                            // each line has a 1 in 5 chance.
                            int ra = Random.Range(0, 5);
                            if (ra == 0) {
                                m_ChatEvent.Chat(Localize.Instance.FindChat("何やってんだテメー！"), 8.0f, 3.0f);
                            }
                            if (ra == 1) {
                                m_ChatEvent.Chat(Localize.Instance.FindChat("どこに目つけてんだー！"), 8.0f, 3.0f);
                            }
                            if (ra == 2) {
                                m_ChatEvent.Chat(Localize.Instance.FindChat("ふざけんじゃねーぞ！"), 8.0f, 3.0f);
                            }
                            if (ra == 3) {
                                m_ChatEvent.Chat(Localize.Instance.FindChat("ジャマだ！どけ！"), 8.0f, 3.0f);
                            }
                            if (ra == 4) {
                                m_ChatEvent.Chat(Localize.Instance.FindChat("オラオラァーッ！"), 8.0f, 3.0f);
                            }
                        }
                    }

                    // Invoke looks the method up by name, so renaming PassengerChat silently stops
                    // the passenger line; it is scheduled on any sounded hit, whatever the tag.
                    Invoke("PassengerChat", 1.0f);              
                }
   
            }


        }

        // A collision doesn't necessarily mean the attack landed. Only attack when the vehicle is actually moving.
        m_DamageAmount = collision.relativeVelocity.sqrMagnitude;
        if (!AlwaysON)
        {
          // Any one of these cancels the damage: a kinematic body, throttle within ±0.1, AI speed
          // under 10, or a rider that isn't moving; AlwaysON skips them all.
          if (m_DamageAmount < 3f || (m_VehicleController != null && m_Rigidbody.isKinematic) || (m_VehicleController != null && m_VehicleController.throttleInput <= 0.1f && m_VehicleController.throttleInput >= -0.1f)
                || (m_AICarDriver != null && m_AICarDriver.GetCurrentSpeed() < 10) ||
                (m_RidableObject != null && !m_RigidbodyCC.Moving))

                return;
        }



        // Only the first contact's point and normal are used.
        Collide(m_Originator, collision.transform, collision.contacts[0].point, collision.contacts[0].normal, m_DestroyOnCollision);
    }


    void PassengerChat() {
        if ( Passenger_ChatEvent != null ) {
            // The check stops a repeat call from overwriting the saved offset with -0.5.
            if (Passenger_ChatEvent.ChatOffsetY != -0.5f) {
                PassengerChatOffsetYBU = Passenger_ChatEvent.ChatOffsetY;
                Passenger_ChatEvent.ChatOffsetY = -0.5f;
            }
            // Six keys from 0 to 5, looked up with FindDamage; only case 4 passes 3.0f instead of
            // 2.0f.
            int ra = Random.Range(0, 6);
            if (ra == 0) {
                Passenger_ChatEvent.Chat(Localize.Instance.FindDamage("ちゃんと運転して！"), 8.0f, 2.0f);
            }
            if (ra == 1) {
                Passenger_ChatEvent.Chat(Localize.Instance.FindDamage("ちょっと、何してんの！？"), 8.0f, 2.0f);
            }
            if (ra == 2) {
                Passenger_ChatEvent.Chat(Localize.Instance.FindDamage("ぎゃっ！停めて―！！"), 8.0f, 2.0f);
            }
            if (ra == 3) {
                Passenger_ChatEvent.Chat(Localize.Instance.FindDamage("何てことすんの！？"), 8.0f, 2.0f);
            }
            if (ra == 4) {
                Passenger_ChatEvent.Chat(Localize.Instance.FindDamage("ヒィー！！"), 8.0f, 3.0f);
            }
            if (ra == 5) {
                Passenger_ChatEvent.Chat(Localize.Instance.FindDamage("ぐひっ！殺す気！？"), 8.0f, 2.0f);
            }
        }
    }

    /// <summary>
    /// Passing null clears the originator, which skips all chat in OnCollisionEnter; the old
    /// ChatEvent stays cached.
    /// </summary>
    public void SetAttacker(GameObject gobj) {
        m_Originator = gobj;
        if ( gobj != null) {
            m_ChatEvent = m_Originator.GetComponent<ChatEvent>();
        }   
    }

    public GameObject GetAttacker() {
        return m_Originator;
    }
    /// <summary>
    /// Restores the passenger's saved offset and drops both chat targets; the driver's ChatEvent is
    /// fetched again on the next Car hit.
    /// </summary>
    public void ChatOFF() {
        if (Passenger_ChatEvent != null) {
            Passenger_ChatEvent.ChatOffsetY = PassengerChatOffsetYBU;
            Passenger_ChatEvent = null;
        }
        m_ChatEvent = null;
    }
}
