/*
 * Moves one flying creature between random target points held by GaAI_GotoPoints, cycling through
 * Stop, TakeOff, Fly and Landing. Each Update either plays a death spin once health is gone, or
 * picks a new mode on a timer, then moves toward GotoPos and drives two blend shapes for the wing
 * flap and the leg pose. Reaching a target turns TakeOff into Fly and Landing into Stop. Reset
 * restores the constraints and full health, so a pooled copy can be reused after RigidbodyON has
 * freed it.
 */
using Opsive.ThirdPersonController;
using UnityEngine;

public partial class GaAI_Conveni : MonoBehaviour
{

	enum MoveMode
	{
		Stop,               // 停止中
		TakeOff,            // 離陸中
		Fly,                // 飛行中
		Landing,            // 着陸中  
		Die,				// 死んだ
		None,
	}

	private SkinnedMeshRenderer m_SkinnedMeshRendererWing;
	private SkinnedMeshRenderer m_SkinnedMeshRendererLeg;

	public float speed = 1f;
	[SerializeField]
	MoveMode isMoveMode=MoveMode.Stop;
	MoveMode NewMoveMode=MoveMode.None;
	[SerializeField]
	Transform GotoPos;
	[SerializeField]
	float WingAnime = 0;
	bool WingAnimeOpen = true;
	float CntTime;
	float TimeOri;
	Health m_Health;
	Rigidbody m_Rigidbody;
	bool isDie;
	void Awake()
	{
		m_SkinnedMeshRendererWing = WingObj.GetComponent<SkinnedMeshRenderer>();
		m_SkinnedMeshRendererLeg = LegObj.GetComponent<SkinnedMeshRenderer>();
		// Int overload, so the value is 0 to 9. It shortens the decision interval: with 2, a new
		// mode is drawn every 3 seconds, and with 6 or more the check passes every frame.
		TimeOri = Random.Range(0, 10);
		m_Health = GetComponent<Health>();
		m_Rigidbody = GetComponent<Rigidbody>();
	}
	public void Reset()
	{
		m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		m_Health.Heal(m_Health.MaxHealth);
		isDie = false;
	}



	void Update()
	{

		if (m_Health.CurrentHealth <= 0)
		{
			// Once RigidbodyON clears the constraints, this block stops and physics carries the
			// body; the return still halts all movement while dead.
			if (m_Rigidbody.constraints != RigidbodyConstraints.None)
			{
				if (isDie == false)
				{
					isDie = true;
					// Physics is freed half a second later, so the spin and the fast flapping
					// below play first.
					Invoke("RigidbodyON", 0.5f);
					m_Rigidbody.angularVelocity = new Vector3(0, 100, 0);
				}					
				if (isDie == true)
				{
					if (WingAnimeOpen == true)
					{
						WingAnime += Time.deltaTime * 2000;
					}
					else
					{
						WingAnime -= Time.deltaTime * 2000;
					}
					if (WingAnime > 100)
					{
						WingAnime = 100;
						WingAnimeOpen = false;
					}
					if (WingAnime < 0)
					{
						WingAnime = 0;
						WingAnimeOpen = true;
					}
					m_SkinnedMeshRendererWing.SetBlendShapeWeight(0, WingAnime);
					m_SkinnedMeshRendererLeg.SetBlendShapeWeight(0, 100);
				}
			}
			return;
		}

		CntTime += Time.deltaTime;
		if ((CntTime + TimeOri) > 5)
		{
			CntTime = 0;

			if (isMoveMode != MoveMode.TakeOff && isMoveMode != MoveMode.Landing)
			{
				// Range(0,4) draws Stop, TakeOff, Fly or Landing, never Die or None. From Fly, a
				// Stop becomes Landing; from Stop, only Stop or TakeOff survive, so the creature
				// must take off before it can fly.
				NewMoveMode = (MoveMode)Random.Range(0, 4);

				if (isMoveMode == MoveMode.Fly)
				{
					if (NewMoveMode == MoveMode.Stop)
					{
						NewMoveMode = MoveMode.Landing;
					}
				}
				if (isMoveMode == MoveMode.Stop)
				{
					if (NewMoveMode == MoveMode.Landing || NewMoveMode == MoveMode.Fly)
					{
						NewMoveMode = MoveMode.None;
					}
				}
				if (isMoveMode == MoveMode.Landing)
				{
					NewMoveMode = MoveMode.None;
				}
				if (isMoveMode == MoveMode.TakeOff)
				{
					NewMoveMode = MoveMode.None;
				}
			}


			if ((NewMoveMode == MoveMode.TakeOff && isMoveMode != MoveMode.TakeOff) || NewMoveMode == MoveMode.Fly)
			{					
				GotoPos = GaAI_GotoPoints.Instance.PosTen[Random.Range(0, GaAI_GotoPoints.Instance.PosTen.GetLength(0))];
			}

			if (NewMoveMode == MoveMode.Landing)
			{
				// Landing picks one of PosKabe1 to PosKabe3 with equal chance, then a random point
				// in it.
				int rnd=Random.Range(0,3);
				if(rnd==0)
				{
					GotoPos = GaAI_GotoPoints.Instance.PosKabe1[Random.Range(0,GaAI_GotoPoints.Instance.PosKabe1.GetLength(0))];
				}
				if(rnd==1)
				{
					GotoPos = GaAI_GotoPoints.Instance.PosKabe2[Random.Range(0,GaAI_GotoPoints.Instance.PosKabe2.GetLength(0))];
				}
				if(rnd==2)
				{
					GotoPos = GaAI_GotoPoints.Instance.PosKabe3[Random.Range(0,GaAI_GotoPoints.Instance.PosKabe3.GetLength(0))];
				}
			}

			if (NewMoveMode != MoveMode.None)
			{
				isMoveMode = NewMoveMode;
				NewMoveMode = MoveMode.None;
			}
		}
		if (isMoveMode == MoveMode.TakeOff || isMoveMode == MoveMode.Fly || isMoveMode == MoveMode.Landing)
		{
			transform.LookAt(GotoPos);
			// Lerp by speed*deltaTime covers a fraction of the remaining distance, so the approach
			// slows near the target: with speed 1 at 60 fps, about 1.7% per frame.
			transform.position = Vector3.Lerp(transform.position, GotoPos.position, speed*Time.deltaTime);
			// The wing weight ping-pongs between 0 and 100 at 500 per second, a full sweep every
			// 0.2 seconds.
			if (WingAnimeOpen == true)
			{
				WingAnime += Time.deltaTime * 500;
			}
			else
			{
				WingAnime -= Time.deltaTime * 500;
			}
			if (WingAnime > 100)
			{
				WingAnime = 100;
				WingAnimeOpen = false;
			}
			if (WingAnime < 0)
			{
				WingAnime = 0;
				WingAnimeOpen = true;
			}
			m_SkinnedMeshRendererWing.SetBlendShapeWeight(0, WingAnime);
			m_SkinnedMeshRendererLeg.SetBlendShapeWeight(0, 100);
			var sqrMagnitude = (transform.position - GotoPos.position).sqrMagnitude;
			// A squared distance of 0.05 is about 0.22 units. A flying creature that arrives keeps
			// hovering there until the next draw.
			if (sqrMagnitude < .05f)
			{
				if (isMoveMode == MoveMode.TakeOff)
				{		
					isMoveMode = MoveMode.Fly;
				}
				if (isMoveMode == MoveMode.Landing)
				{
					isMoveMode = MoveMode.Stop;
					float x = GotoPos.localEulerAngles.x;
					float z = GotoPos.localEulerAngles.z;
					if (x == 0)
					{
						// A target with zero x tilt gets a random pitch of 0 to 179 degrees; y
						// keeps the current heading.
						x = Random.Range(0, 180);
					}
					transform.rotation = Quaternion.Euler(x, transform.eulerAngles.y, z);
				}
			}
		}
		if (isMoveMode == MoveMode.Stop)
		{
			m_SkinnedMeshRendererWing.SetBlendShapeWeight(0, 70);
			m_SkinnedMeshRendererLeg.SetBlendShapeWeight(0, 0);
		}
	}

	public void RigidbodyON()
	{
		m_Rigidbody.constraints = RigidbodyConstraints.None;
		m_Rigidbody.useGravity = true;
		m_Rigidbody.isKinematic = false;
	}


	private void Damage(float amount, Vector3 position, Vector3 force, GameObject attacker)
	{
		if (attacker != null)
		{
			print(attacker.name + " Damaged " + gameObject.name + " amount=" + amount);
		}
		else
		{
			print(gameObject.name + "has kicked the bucket.");
		}
		// Frees the body as soon as a hit will take health to zero, ahead of the delayed
		// RigidbodyON in Update.
		if (m_Health.CurrentHealth - amount <= 0)
		{
			m_Rigidbody.useGravity = true;
			m_Rigidbody.isKinematic = false;
		}
	}
}
