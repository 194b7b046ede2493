/*
 * Trophy list canvas that hides itself at Awake and rebuilds every row each time it is enabled
 * through Show. OnEnable walks the child clear markers by index and pairs each one with the trophy
 * at the same index in TrophyManager. Rows past the trophy count, or flagged Skip, are hidden
 * through the marker's parent. Secret trophies that are not cleared show a placeholder, and all
 * other trophies show their localized name.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class CanvasTrophyManager : MonoBehaviour
{
	[SerializeField]
	public static CanvasTrophyManager Instance;
	TrophyMissionNameGetScript[] MissionNameGetScripts;
	TrophyMissionClearGetScript[] MissionClearGetScripts;

	// Use this for initialization
	void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
	}
	
	private void OnEnable()
	{
		// Child lookups are cached on the first enable. Name and clear arrays are indexed
		// together, so both hierarchies must list their rows in the same order.
		if(null == MissionNameGetScripts)
		{
			MissionNameGetScripts = GetComponentsInChildren<TrophyMissionNameGetScript>();
		}
		string SetName=string.Empty;
		if(null == MissionClearGetScripts)
		{
			MissionClearGetScripts = GetComponentsInChildren<TrophyMissionClearGetScript>();
		}
		for(int i = 0;i<MissionClearGetScripts.GetLength(0);i++)
		{
			if(i==0) Debug.Log("TrophyView Clear="+TrophyManager.Instance.trophys[i].Clear+" name="+TrophyManager.Instance.trophys[i].tID.ToString()+" length"+(TrophyManager.Instance.trophys.GetLength(0)>i));
			// The marker shows only when a trophy exists at this index and is cleared. The length
			// test comes first, so a row past the end never reads the trophy array.
			MissionClearGetScripts[i].gameObject.SetActive(TrophyManager.Instance.trophys.GetLength(0)>i && TrophyManager.Instance.trophys[i].Clear);
			if(TrophyManager.Instance.trophys.GetLength(0) <=i || TrophyManager.Instance.trophys[i].Skip)
			{
				MissionClearGetScripts[i].gameObject.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				if(!TrophyManager.Instance.trophys[i].Secret || TrophyManager.Instance.trophys[i].Clear)
				{
					SetName = SingletonMonoBehaviour<Localize>.Instance.FindKey(TrophyManager.Instance.trophys[i].tID.ToString());
				}
				else
				{
					SetName = " ? ? ? ";
				}
				MissionNameGetScripts[i].GetComponent<Text>().text = SetName;
			}
		}
	}
	public void Show()
	{
		gameObject.SetActive(true);
	}

}
