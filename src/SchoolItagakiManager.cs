/*
 * Keeps a scene-wide instance and hides the objects that carry MeshRenderers under three board
 * objects, either all three groups at once or one group at a time.
 */
using UnityEngine;

public partial class SchoolItagakiManager : MonoBehaviour {

	public Transform[] ItagakiPos;
	/// <summary>
	/// Set in Awake; if several instances exist, the last one to wake is kept.
	/// </summary>
	public static SchoolItagakiManager Instance;
	// Use this for initialization

	void Awake () {

		Instance = this;
	}

	public void ResetAll()
	{
		// Without includeInactive, GetComponentsInChildren returns only renderers on active
		// objects, including one on the root itself, so the root can be hidden as well.
		MeshRenderer[] meshr = Itagaki_Eigo.GetComponentsInChildren<MeshRenderer> ();
		for(int i = 0;i<meshr.GetLength(0);i++)
		{
			if(meshr[i].gameObject.activeSelf == true){
				meshr[i].gameObject.SetActive(false);
			}
		}

		
		meshr = Itagaki_Sugaku.GetComponentsInChildren<MeshRenderer> ();
		for(int i = 0;i<meshr.GetLength(0);i++)
		{
			if(meshr[i].gameObject.activeSelf == true){
			meshr[i].gameObject.SetActive(false);
			}
		}
		
		meshr = Itagaki_Kokugo.GetComponentsInChildren<MeshRenderer> ();
		for(int i = 0;i<meshr.GetLength(0);i++)
		{
			if(meshr[i].gameObject.activeSelf == true){
			meshr[i].gameObject.SetActive(false);
			}
		}
	}

	public void ResetSugaku()
	{
		MeshRenderer[] meshr = Itagaki_Sugaku.GetComponentsInChildren<MeshRenderer> ();
		for(int i = 0;i<meshr.GetLength(0);i++)
		{
			if(meshr[i].gameObject.activeSelf == true){
				meshr[i].gameObject.SetActive(false);
			}
		}
	}

	public void ResetEigo()
	{
		MeshRenderer[] meshr = Itagaki_Eigo.GetComponentsInChildren<MeshRenderer> ();
		for(int i = 0;i<meshr.GetLength(0);i++)
		{
			if(meshr[i].gameObject.activeSelf == true){
				meshr[i].gameObject.SetActive(false);
			}
		}
	}

	public void ResetKokugo()
	{
		MeshRenderer[] meshr = Itagaki_Kokugo.GetComponentsInChildren<MeshRenderer> ();
		for(int i = 0;i<meshr.GetLength(0);i++)
		{
			if(meshr[i].gameObject.activeSelf == true){
				meshr[i].gameObject.SetActive(false);
			}
		}
	}
}
