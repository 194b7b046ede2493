/*
 * Runs a chapel wedding scene that appears only while SystemManager's Mx, My and Mz lie inside the
 * chapel box during a game-time window. Awake records the start positions of the bride, groom and
 * guests, and gives each guest its event seat. CharacterBeginCheck either starts the CharacterShow
 * coroutine, which activates everyone one at a time, or, outside the window, calls CharacterHide.
 * CharacterHide first resets everyone to their recorded positions and seats and then deactivates
 * them. Showed and EventBegined keep the show from starting twice.
 */
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using System.Collections;
using UnityEngine;

public partial class ChapelEventManager : MonoBehaviour
{
	[SerializeField]
	public static ChapelEventManager Instance;
	/// <summary>
	/// Showed is set as soon as the show coroutine starts, and EventBegined only after every
	/// character is active. CharacterHide clears both.
	/// </summary>
	private bool Showed;
	private bool EventBegined;
	// Use this for initialization
	void Awake()
	{
		Instance = this;
		// Positions are captured once here, so ResetCharacter always returns characters to their
		// scene-start positions. Each guest's MySeat comes from its CharacterAI.SitEventObj.
		PosMuko = Hanamuko.transform.position;
		PosYome = Hanayome.transform.position;
		PosMan = new Vector3[Man.GetLength(0)];
		PosWoman = new Vector3[Woman.GetLength(0)];
		for(int i=0;i<PosMan.GetLength(0);i++)
		{
			PosMan[i] = Man[i].transform.position;
			Man[i].GetComponent<CharacterStatus>().MySeat=Man[i].GetComponent<CharacterAI>().SitEventObj;
		}
		for(int i=0;i<PosWoman.GetLength(0);i++)
		{
			PosWoman[i] = Woman[i].transform.position;
			Woman[i].GetComponent<CharacterStatus>().MySeat=Woman[i].GetComponent<CharacterAI>().SitEventObj;
		}
	}

	public void CharacterBeginCheck()
	{
        // Outside this box nothing happens, so the characters stay shown or hidden as they were.
        if (SystemManager.Instance.Mx > 250 && SystemManager.Instance.My > 5.9f && SystemManager.Instance.Mz > -229 && SystemManager.Instance.Mx < 321 && SystemManager.Instance.Mz < -54)//Chapel
        {
			// The bounds are 64800 and 75600, which are 18 and 21 hours counted in seconds. Both
			// ends are exclusive, so at exactly 64800 the else branch runs and hides a shown
			// scene.
			if(SystemManager.Instance.GameTime>18*3600 && SystemManager.Instance.GameTime<21*3600)
			{
				if(!Showed)
				{
					StartCoroutine(CharacterShow());
				}
			}
			else
			{
				if(Showed)
				{
					CharacterHide();
				}
			}
		}
	}

	public IEnumerator CharacterShow()
	{
		// Showed is set before the first yield, so checks during the staggered activation cannot
		// start a second coroutine.
		Showed = true;
		if(!EventBegined)
		{
			// Everyone, prepare for the wedding
			Hanayome.SetActive(true);
			// Each activation waits 0.1 s, so with n guests the whole scene takes about (n+2)×0.1
			// s to appear.
			yield return new WaitForSeconds(0.1f);
			Hanamuko.SetActive(true);
			yield return new WaitForSeconds(0.1f);
			for(int i=0;i<Man.GetLength(0);i++)
			{
				Man[i].SetActive(true);
				yield return new WaitForSeconds(0.1f);
			}
			for(int i=0;i<Woman.GetLength(0);i++)
			{
				Woman[i].SetActive(true);
				yield return new WaitForSeconds(0.1f);
			}
			EventBegined = true;
		}
	}

	/// <summary>
	/// Puts the bride and groom back to idle at their Awake positions with fixed greeting lines.
	/// Then it respawns every guest at its saved position and seats it in MySeat again.
	/// </summary>
	public void ResetCharacter()
	{
		// bride
		CharacterAI cai = Hanayome.GetComponent<CharacterAI>();
		cai.ChangeMoveMode(CharacterAI.MoveMode.Idle);
		Hanayome.GetComponent<ChatEvent>().str_Aisatu = "邪魔するものには死を！";
		Hanayome.GetComponent<CharacterRespawner>().SpawnLocal(PosYome, Quaternion.identity);
		cai.GetComponent<CharacterAI>().CharaView(true);
		cai.Mesh.SetActive(true);
		cai.Root.SetActive(true);
		Hanayome.GetComponent<RigidbodyCharacterController>().TryStopAllAbilities();
		// Position is written again after abilities are stopped, so the bride ends at PosYome
		// whatever state SpawnLocal left.
		Hanayome.transform.position = PosYome;

		// bridegroom
		cai = Hanamuko.GetComponent<CharacterAI>();
		cai.ChangeMoveMode(CharacterAI.MoveMode.Idle);
		Hanamuko.GetComponent<ChatEvent>().str_Aisatu = "二人の愛は、誰にも邪魔させない！";
		Hanamuko.GetComponent<CharacterRespawner>().SpawnLocal(PosMuko, Quaternion.identity);
		cai.CharaView(true);
		cai.Mesh.SetActive(true);
		cai.Root.SetActive(true);
		Hanamuko.GetComponent<RigidbodyCharacterController>().TryStopAllAbilities();
		Hanamuko.transform.position = PosMuko;

		// Guests
		for(int i=0;i<Man.GetLength(0);i++)
		{
			Man[i].GetComponent<CharacterAI>().ChangeMoveMode(CharacterAI.MoveMode.Idle);
			Man[i].GetComponent<CharacterAI>().Mesh.SetActive(true);
			Man[i].GetComponent<CharacterAI>().Root.SetActive(true);
			Man[i].GetComponent<CharacterRespawner>().SpawnLocal(PosMan[i], Quaternion.identity);
			Man[i].GetComponent<CharacterAI>().CharaView(true);
			Man[i].GetComponent<CharacterAI>().Mesh.SetActive(true);
			Man[i].GetComponent<CharacterAI>().Root.SetActive(true);
			Man[i].SetActive(true);
			Man[i].GetComponent<RigidbodyCharacterController>().TryStopAllAbilities();
			// Sit is restarted only for guests who are not already sitting, so a seated guest is
			// not restarted.
			if(!Man[i].GetComponent<Sit>().IsActive)
			{
				Man[i].GetComponent<Sit>().SetSitObject(Man[i].GetComponent<CharacterStatus>().MySeat);
				Man[i].GetComponent<Sit>().StartAbility();
			}
		}
		for(int i=0;i<Woman.GetLength(0);i++)
		{
			Woman[i].GetComponent<CharacterAI>().ChangeMoveMode(CharacterAI.MoveMode.Idle);
			Woman[i].GetComponent<CharacterAI>().Mesh.SetActive(true);
			Woman[i].GetComponent<CharacterAI>().Root.SetActive(true);
			Woman[i].GetComponent<CharacterRespawner>().SpawnLocal(PosWoman[i], Quaternion.identity);
			Woman[i].GetComponent<CharacterAI>().CharaView(true);
			Woman[i].GetComponent<CharacterAI>().Mesh.SetActive(true);
			Woman[i].GetComponent<CharacterAI>().Root.SetActive(true);
			Woman[i].SetActive(true);
			Woman[i].GetComponent<RigidbodyCharacterController>().TryStopAllAbilities();
			if(!Woman[i].GetComponent<Sit>().IsActive)
			{
				Woman[i].GetComponent<Sit>().SetSitObject(Woman[i].GetComponent<CharacterStatus>().MySeat);
				Woman[i].GetComponent<Sit>().StartAbility();
			}
		}
	}

	public void CharacterHide()
	{
		// The reset runs while everyone is still active, so respawning and seating happen before
		// deactivation. Clearing both flags lets the next in-window check run CharacterShow from
		// the beginning.
		ResetCharacter();
		Hanayome.SetActive(false);
		Hanamuko.SetActive(false);
		for(int i=0;i<Man.GetLength(0);i++)
		{
			Man[i].SetActive(false);
		}
		for(int i=0;i<Woman.GetLength(0);i++)
		{
			Woman[i].SetActive(false);
		}
		Showed = false;
		EventBegined = false;
	}
}
