/*
 * Registers as the shared instance. RedrawUILocalize calls ChangeImage on every LocalizeUI entry
 * in array order.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasUIRedrawManager : MonoBehaviour
{
	[SerializeField]
	public static CanvasUIRedrawManager Instance;

	public LocalizeUI[] LocalizeUI;

	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}
	
	public void RedrawUILocalize()
	{
		for(int i = 0;i<LocalizeUI.GetLength(0);i++)
		{
			LocalizeUI[i].ChangeImage();
		}
	}
}
