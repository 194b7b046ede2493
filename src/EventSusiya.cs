/*
 * Runs a timed purchase event from Update. EventSusiSet arms it with a choice number, and the
 * frame counter then steps through charge, wait, show the base set, wait, serve, wait and finish.
 * Choices 1 to 3 serve a fixed tier, and choice 4 costs a random price and serves one of three
 * random items. The served object SusiPosition[0] is reparented onto the player's current sit
 * object, and the camera targets it. Exits through too little money, a choice of 0 or the final
 * frame all go through SentakuClose, which resets the counters and restores the camera and
 * controls.
 */
using UnityEngine;
public partial class EventSusiya : MonoBehaviour
{
	ChatEvent m_ChatEvent;
	CharacterStatus m_CharacterStatus;

	string str = string.Empty;
	public Transform[] SusiPosition;
	public bool isEventSusiSet;
	public int isEventSentaku;
	public float EventFrame;
	public int frame;
	int price;
	int rnd;

	[SerializeField]
	SusiEatTrigger m_SusiEatTrigger;

	void Start()
	{
		m_ChatEvent = GetComponent<ChatEvent>();
		m_CharacterStatus = GetComponent<CharacterStatus>();
	}
	void Update()
	{
		if (isEventSusiSet == true)
		{
			if (isEventSentaku == 0)
			{
				SentakuClose();
			}
			if (isEventSentaku >= 1)
			{
				if (frame == 0)
				{
					Debug.Log("frame=" + frame);
					if(isEventSentaku==1) price = 2800;
					if (isEventSentaku == 2) price = 2000;
					if (isEventSentaku == 3) price = 1200;
					// Random.Range with int bounds excludes the upper bound, so choice 4 costs 500
					// to 1500 inclusive.
					if (isEventSentaku == 4) price = Random.Range(500, 1501);

					// Nothing has been charged or disabled yet at this point, so SentakuClose
					// alone is enough to back out.
					if (SystemManager.Instance.m_CharacterStatus.Money < price)
					{
						SystemManager.Instance.MessageAdd(SingletonMonoBehaviour<Localize>.Instance.FindKey("You dont have enough money"));
						SingletonMonoBehaviour<SoundManager>.Instance.PlaySe("buis");
						SystemManager.Instance.ChoiceSentakusi = 0;
						SentakuClose();
						return;
					}

					SystemManager.Instance.MoneyAddPay(-price, true);
					SystemManager.Instance.m_Character.GetComponent<Opsive.ThirdPersonController.Abilities.GenericAction>().enabled = false;
					// The collider stays off while the order is prepared and is turned back on
					// when the items appear at frame 4.
					SusiPosition[0].GetComponent<Collider>().enabled = false;

					var seat = SystemManager.Instance.m_Character.GetComponent<Opsive.ThirdPersonController.Abilities.Sit>().m_SitObject;

					SusiPosition[0].SetParent(seat.transform);

					SusiPosition[0].localPosition = new Vector3(0.226f, 0.405f, -0.42f);		
					// The sit object comes from the player's Sit ability, so a seat must be set
					// there before this runs; a seat with SeizaPose uses the second offset.
					if (seat.SeizaPose == true) SusiPosition[0].localPosition = new Vector3(0.395f, 0.385f, -0.386f);

					SusiPosition[0].localRotation = Quaternion.Euler(0, 180, 0);

					SystemManager.Instance.CameraChangeLookatTarget(SusiPosition[0],0.8f , new Vector3(0, 0.8f, -0.5f));


					SystemManager.Instance.ChatNewText(this.gameObject, SingletonMonoBehaviour<Localize>.Instance.FindChat("あいよ！少々お待ちを！"));

					frame++;
					if (isEventSentaku == 4)
					{
						// Drawn once at charge time so that the frame-4 branch serves a fixed
						// item: 1, 2 or 3.
						rnd = Random.Range(1, 4);
					}
				}
				if (frame == 2)
				{
					SusiSetAll.SetActive(true);
					frame++;
					EventFrame = 0;
				}
				// Odd frames are one-second waits: EventFrame grows until it passes 1, then frame
				// advances. Because these checks follow each other in one Update, frame 0 falls
				// straight into the first wait, and the wait that ends at 3 runs the frame-4
				// serving in the same call.
				if (frame == 1 || frame == 3 || frame == 5)
				{
					EventFrame += Time.deltaTime;
					if (EventFrame > 1)
					{
						frame++;
					}
				}

				if (frame == 4)
				{
					SusiSet_Susigeta.SetActive(true);
					SusiPosition[0].GetComponent<Collider>().enabled = true;
					if (isEventSentaku < 4)
					{
						SystemManager.Instance.ChatNewText(this.gameObject, SingletonMonoBehaviour<Localize>.Instance.FindChat("へい、おまちどうさま！"));
						SusiSet_Susi.SetActive(true);

						if (isEventSentaku == 1)
						{
							SusiSet_TokuJou.SetActive(true);
							m_SusiEatTrigger.type = SusiEatTrigger.Type.Tokujou;
						}
						if (isEventSentaku == 2)
						{
							SusiSet_Jou.SetActive(true);
							m_SusiEatTrigger.type = SusiEatTrigger.Type.Jou;
						}
						if (isEventSentaku == 3)
						{
							SusiSet_Nami.SetActive(true);
							m_SusiEatTrigger.type = SusiEatTrigger.Type.Nami;
						}
					}
					else
					{
						SusiSet_Susi.SetActive(true);
						if (rnd == 1)
						{
							str = "へい、ワサビ山盛りです！";
							SusiSet_WasabiYama.SetActive(true);
							m_SusiEatTrigger.type = SusiEatTrigger.Type.WasabiYamamori;
						}
						if (rnd == 2)
						{
							str = "へい、ワサビ軍艦です！";
							SusiSet_WasabiGunkan.SetActive(true);
							m_SusiEatTrigger.type = SusiEatTrigger.Type.WasabiGunkan;
						}
						if (rnd >= 3)
						{
							str = "へい、魚の骨です！";
							SusiSet_SakanaHone.SetActive(true);
							m_SusiEatTrigger.type = SusiEatTrigger.Type.SakanaHone;
						}
						SystemManager.Instance.ChatNewText(this.gameObject, SingletonMonoBehaviour<Localize>.Instance.FindChat(str));
						TrophyManager.Instance.MissionClear(Trophy.ID.Sushiya_Eat);

					}
					// The type set above is copied to the player's CharacterStatus.
					SystemManager.Instance.m_CharacterStatus.Event_EatType = m_SusiEatTrigger.type;
					EventFrame = 0;
					frame++;
				}




				if (frame == 6)
				{
					SystemManager.Instance.m_Character.GetComponent<Opsive.ThirdPersonController.Abilities.GenericAction>().enabled = true;
					SentakuClose();
				}
			}
		}
	}
	public void EventSusiSet(int Sentaku)
	{
		isEventSusiSet = true;
		// frame is not reset here; the run expects it to be 0, which is where SentakuClose leaves
		// it.
		isEventSentaku = Sentaku;
		EventFrame = 0;
	}
	public void EventExitShop()
	{
		// Hides every object the event can have shown, whichever choice was served.
		Debug.Log("EventExitStop");
		SusiSet_TokuJou.SetActive(false);
		SusiSet_Jou.SetActive(false);
		SusiSet_Nami.SetActive(false);
		SusiSet_WasabiGunkan.SetActive(false);
		SusiSet_WasabiYama.SetActive(false);
		SusiSet_SakanaHone.SetActive(false);
		SusiSetAll.SetActive(false);			
		SusiSet_Susigeta.SetActive(false);
	}
	private void SentakuClose()
	{
		SystemManager.Instance.CameraReset();
		EventFrame = 0;
		frame = 0;
		isEventSusiSet = false;
		isEventSentaku = 0;
		SystemManager.Instance.SousaCanvasActive(true);

	}
}
