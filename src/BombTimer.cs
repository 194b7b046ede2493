using UnityEngine;
using Opsive.ThirdPersonController;

public class BombTimer : MonoBehaviour {
	private float Timer;
	private float DangerTime=7f;
	private float BombTime=10f;
	private bool sclF;
	private int ScaleLoopCnt;
	private float size=1f;
	private float ScaleMax=1.2f;
	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
