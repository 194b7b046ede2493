/*
 * EventSentakuSet stores its argument. A value of 0 runs SentakuClose, which resets the frame
 * counters and reactivates the control canvas. A value of 1 starts SyogaibutuManager's game, and
 * any other value is only stored.
 */
using UnityEngine;
using Opsive.ThirdPersonController;

public class SegwaySentakuStart : MonoBehaviour {
	private ChatEvent m_ChatEvent;
	private CharacterStatus m_CharacterStatus;
	public int isEventSentaku;
	public float EventFrame;
	public int frame=0;
	private int rnd=0;
	private string str=string.Empty;
	// Use this for initialization
	void Start(){
		m_ChatEvent=GetComponent<ChatEvent>();
		m_CharacterStatus=GetComponent<CharacterStatus>();
	}
	public void EventSentakuSet(int Sentaku){
		isEventSentaku=Sentaku;
		if (isEventSentaku == 0) {
			SentakuClose();
		}
		if (isEventSentaku == 1) {
			SyogaibutuManager.Instance.GameStart ();
		}
	}
	private void SentakuClose(){
		EventFrame = 0f;
		frame = 0;
		isEventSentaku = 0;
		SystemManager.Instance.SousaCanvasActive (true);
	}
}
