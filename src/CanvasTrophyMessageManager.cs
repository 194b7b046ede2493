/*
 * Trophy notification popup: Show sets the text, activates the canvas and uses
 * MonoBehaviour.Invoke to call Hide after the delay, which defaults to 3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasTrophyMessageManager : MonoBehaviour
{
    [SerializeField]
    public static CanvasTrophyMessageManager Instance;

    [HideInInspector]
	public Text textMes;

	// Use this for initialization
	void Awake()
	{
		Instance = this;
		textMes = GetComponentInChildren<Text>();
		gameObject.SetActive(false);
	}

	public void Show(string mes,float time=3.0f)
	{
		textMes.text = mes;
		gameObject.SetActive(true);
		// Invoke finds Hide by its string name, so renaming Hide silently stops the auto-hide.
		Invoke("Hide",time);
	} 

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
