/*
 * Toggles scene lighting when the player enters the trigger or LightReset is called through the
 * static Instance: changed lighting is reset, the spotlight is hidden and Play_BGM_Yuenchi is
 * called; otherwise, on any skybox except 0, the lights dim to grey.
 */
using UnityEngine;

public class Event_TeddyShowExitLightReset : MonoBehaviour
{
	public static Event_TeddyShowExitLightReset Instance;
	void Awake()
	{
		Instance = this;
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.tag != "Player") return;
		LightReset();
	}
	public void LightReset()
	{
		if (SystemManager.Instance.LightChanged == true)
		{
			SystemManager.Instance.LightReset();
			SystemManager.Instance.SpotLightShow.SetActive(false);
			SystemManager.Instance.Play_BGM_Yuenchi();
		}
		else
		{
			if (SystemManager.Instance.skyboxID != 0)
			{
				SystemManager.Instance.LightUpDown(new Color(0.7f, 0.7f, 0.7f, 1), 1);
				SystemManager.Instance.LightChanged = true;
			}
		}
	}
}
