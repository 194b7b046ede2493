/*
 * While ON, a collision with any object on a layer in m_AttackLayer plays the impact sound and
 * takes the rider off an enabled Segway. It then passes the first contact point and normal to the
 * inherited Collide, with this GameObject as originator, and can deactivate itself. Other code
 * uses AttackSwitch to arm or disarm the hit handling and to toggle the colliders separately.
 */
using UnityEngine;
using System.Collections.Generic;
using Opsive.ThirdPersonController;

public class BombEnterTrigger : DestructableS
{
	[SerializeField] [Tooltip("The layers that the melee attack can hit")]
	protected LayerMask m_AttackLayer;
	[SerializeField] [Tooltip("Should the projectile be destroy when it collides with another object?")]
	protected bool m_DestroyOnCollision;
	[SerializeField] protected AudioClip
		m_DefaultImpactSound;

	[SerializeField]
	private bool ON = true;

	[SerializeField] private float Radius=1f;

	private float m_LastAttackTime;                 // The time of the last attack

	private Rigidbody m_Rigidbody;
	private Collider[] m_Colliders;
	private HashSet<Health> m_HitList = new HashSet<Health> ();


	[SerializeField] private bool DisableOnHit=true;
		
	/// <summary>
	/// Start must run before AttackSwitch can toggle colliders, because m_Colliders stays null
	/// until it is filled here.
	/// </summary>
	void Start ()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Originator = gameObject;
		m_Colliders = GetComponents<Collider> ();
	}

	/// <summary>
	/// m_on arms or disarms OnCollisionEnter, while col_on separately enables or disables every
	/// Collider on this GameObject.
	/// </summary>
	public void AttackSwitch(bool m_on,bool col_on){
		ON = m_on;
		if (m_Colliders != null) {
			for (int i = 0; i < m_Colliders.GetLength (0); i++) {
				m_Colliders [i].enabled = col_on;
			}
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		if (ON == true) {
			if (Opsive.ThirdPersonController.Utility.InLayerMask (collision.gameObject.layer, m_AttackLayer.value)) {
				var impactSound = m_DefaultImpactSound;
				if (impactSound != null) {
					// The clip plays at the struck object's position, at the SoundManager's
					// sound-effect volume.
					AudioSource.PlayClipAtPoint (impactSound, collision.gameObject.transform.position,
						SingletonMonoBehaviour<SoundManager>.Instance.volume.se);
				}

				if (collision.gameObject.tag == "Segway") {
					var segwayC = collision.gameObject.GetComponent<SegwayController> ();
					// Stopping both abilities on the riding character takes it off the Segway
					// before the hit is passed to Collide.
					if (segwayC.enabled == true && segwayC.RidingCharacter != null) {
						GameObject RidingChara = segwayC.RidingCharacter;
						RidingChara.GetComponent<Opsive.ThirdPersonController.Abilities.DamageVisualization> ().StopAbility ();
						RidingChara.GetComponent<Opsive.ThirdPersonController.Abilities.SegwayRide> ().StopAbility ();
					}
				}
				Collide (m_Originator, collision.transform, collision.contacts [0].point, collision.contacts [0].normal,
					m_DestroyOnCollision);
				// With DisableOnHit the GameObject and this component both switch off, so one
				// instance hits once until something reactivates it.
				if(DisableOnHit){
					this.gameObject.SetActive (false);
					this.enabled=false;
				}
			}
			}
		}
}
