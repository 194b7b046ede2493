/*
 * Settings canvas that registers itself as the shared instance and hides itself at Awake.
 * UnlockRedraw reads the save data's character unlock flags and turns off the ad play mark on the
 * matching buttons.
 */
using EVP;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using Opsive.ThirdPersonController.Effects;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CanvasGameSettingManager : MonoBehaviour
{
	[SerializeField]
	public static CanvasGameSettingManager Instance;

	[SerializeField] public ButtonAdsPlay AdsMark_Child;
	[SerializeField] public ButtonAdsPlay AdsMark_Cat;
	[SerializeField] public ButtonAdsPlay AdsMark_Car1;
	[SerializeField] public ButtonAdsPlay AdsMark_Car2;

	// Use this for initialization
	void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
	}

	public void UnlockRedraw()
	{
		// Unlock index 2 drives the child mark and index 4 the cat mark; the two car marks are not
		// changed by this method.
		if (SaveGameManager.Instance.Unlock_Chara[2])
		{
			Instance.AdsMark_Child.SetPlayMark(false);
		}
		if (SaveGameManager.Instance.Unlock_Chara[4])
		{
			Instance.AdsMark_Cat.SetPlayMark(false);
		}
	}


}
