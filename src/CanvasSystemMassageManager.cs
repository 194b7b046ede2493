/*
 * Short-lived system message popup: Show writes the text, activates the canvas and schedules Hide
 * after the delay, which defaults to 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasSystemMassageManager : MonoBehaviour
{
    [SerializeField]
    public static CanvasSystemMassageManager Instance;

    [HideInInspector]
	public Text textMes;

	// Use this for initialization
	void Awake()
	{
		Instance = this;
		// The Text is looked up while the object is still active, before it hides itself.
		textMes = GetComponentInChildren<Text>();
		gameObject.SetActive(false);
	}

	public void Show(string mes,float time=2.0f)
	{
		textMes.text = mes;
		gameObject.SetActive(true);
		Invoker.InvokeDelayed(()=>Hide(),time);
	} 

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
