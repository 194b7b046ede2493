/*
 * Holds the target point arrays that GaAI_Conveni creatures read through the static Instance, and
 * runs their event. CharacterBeginCheck spawns the creatures inside a set area and time window and
 * removes them outside it. While they are shown, the shop destroy triggers are off and the clerk's
 * greeting is swapped. Update then detects when every tracked Health is gone, grants the trophy
 * and has the clerk thank the player.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Opsive.ThirdPersonController;

public partial class GaAI_GotoPoints : MonoBehaviour
{

	public Transform GaParentTrm;
	public Transform[] PosTen;
	public Transform[] PosKabe1;
	public Transform[] PosKabe2;
	public Transform[] PosKabe3;
	public Transform[] PosKabe4;
	public static GaAI_GotoPoints Instance;
	[SerializeField]
	ShopDestroyTrigger[] mShopDestroyTrigger;
	[SerializeField]
	List<Health> m_Health = new List<Health>();
	[SerializeField]
	int Max = 10;
	[SerializeField]
	public bool GameClear = false;

	void Awake()
	{
		Instance = this;
	}
	public bool Showed;
	public string AisatuBU;
	public void CharacterBeginCheck()
	{
		// The player must be inside -18.4<x<24, y>-1 and -46.1<z<2.5; outside that box nothing
		// changes, so the creatures stay even past the time window.
		if(SystemManager.Instance.Mx >-18.4f && SystemManager.Instance.My > -1 &&SystemManager.Instance.Mz > -46.1f && SystemManager.Instance.Mx< 24   && SystemManager.Instance.Mz < 2.5)
		{
		
		if( SystemManager.Instance.GameTime >55800 &&    SystemManager.Instance.GameTime <  70200)
		{
			if (Showed == false)
			{
				StartCoroutine(CharacterShow());
			}
		}
		else if (Showed == true)
		{
			CharacterHide();
		}
		}
	}	
	public IEnumerator CharacterShow()
	{
		// Set before the first yield, so that repeated checks during the one-second spawn steps do
		// not start a second coroutine.
		Showed = true;

		for (int i = 0; i < mShopDestroyTrigger.GetLength(0); i++)
		{		
			mShopDestroyTrigger[i].enabled = false;
		}

		AisatuBU=Clerk.GetComponent<ChatEvent>().str_Aisatu;
		Clerk.GetComponent<ChatEvent>().str_Aisatu ="ガがいっぱいで大変！";

		Vector3 pos = new Vector3(0,0,0);
		Quaternion rotation = Quaternion.identity;
		if(GaObj != null)
		{		
			pos = GaObj.transform.position;
			// The template's own Health is tracked too, so it must also be defeated; with Max at
			// 10 the list holds 11 entries.
			m_Health.Add(GaObj.GetComponent<Health>());
			Transform parent = GaParentTrm;
			for (int i = 0; i < Max; i++)
			{				
				var newObject = ObjectPool.Instantiate(GaObj, pos, rotation);
				newObject.GetComponent<GaAI_Conveni>().Reset();
				newObject.transform.SetParent(parent);
				pos.z += 0.3f;
				m_Health.Add(newObject.GetComponent<Health>());
				GaS.Add(newObject);
				yield return new WaitForSeconds(1f);
			}
			// Enabled only after the last spawn, so Update cannot count a partial list as cleared.
			enabled = true;
		}
	}
	public void CharacterHide()
	{
		for (int i = 0; i < GaS.Count; i++)
		{		
			ObjectPool.Destroy(GaS[i]);
		}		
		GaS.Clear();
		m_Health.Clear();
		Clerk.GetComponent<ChatEvent>().str_Aisatu=AisatuBU;
		for (int i = 0; i < mShopDestroyTrigger.GetLength(0); i++)
		{
			mShopDestroyTrigger[i].enabled = true;
		}
		Showed = false;
		enabled = false;
	}

	void Update()
	{
		if (SystemManager.FrameCnt == 0 || SystemManager.FrameCnt == 15)
		{
			if (GameClear == false)
			{
				// Walks the list in order and breaks at the first living entry; the event clears
				// only when the last entry is reached with all entries dead. An empty list does
				// nothing.
				for (int i = 0; i < m_Health.Count; i++)
				{
					if (m_Health[i].CurrentHealth <= 0)
					{
						if (i == m_Health.Count - 1)
						{
							TrophyManager.Instance.MissionClear(Trophy.ID.Event_Ga);
							GameClear = true;
							enabled = false;
							if(Clerk != null)
							{
								// The saved greeting is restored after three seconds.
								Invoke("AisatuResetInvoke",3);
								Clerk.GetComponent<CharacterStatus>().AddLike(SystemManager.Instance.m_CharacterStatus.ID,50);
								Clerk.GetComponent<ChatEvent>().Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("Oh!Thank you so, so much!"), 10);
								Clerk.GetComponent<CharacterStatus>().SetShapeSmile(0);

								for(int j=0; j<mShopDestroyTrigger.GetLength(0);j++)
								{
									mShopDestroyTrigger[j].enabled = true;
								}
							}
						}
					}
					else
					{
						break;
					}
				}
			}
		}
	}
	void AisatuResetInvoke()
	{
		Clerk.GetComponent<ChatEvent>().str_Aisatu=AisatuBU;

	}
}
