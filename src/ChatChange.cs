/*
 * Picks an override greeting for a character. With ForTime set, it returns the line for the latest
 * time threshold already passed. Otherwise it returns the child or cat line when the other
 * collider's name contains the matching marker, and null if nothing matches.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class ChatChange : MonoBehaviour
{
    public bool ForCatAtSchool;
    public bool ForChildAtSchool;
    public bool ForCat;
    public bool ForChild;
    public bool ForTime;

    [SerializeField] string strAisatuForCat = string.Empty;
    [SerializeField] string strAisatuForChild = string.Empty;
    [SerializeField] 
    private int[] ChangeTime;
    [SerializeField]
    private string[] strChangeTimeAisatu;
    
    private ChatEvent m_ChatEvent;

    private void Awake()
    {
        m_ChatEvent = gameObject.GetComponent<ChatEvent>();
    }

    public string CheckChange(Collider col)
    {
        if (ForTime)
        {
            // The scan runs from the last threshold down. With ascending ChangeTime {6, 12, 18}
            // and GameTime 13 it returns strChangeTimeAisatu[1], so that array needs at least as
            // many entries as ChangeTime.
            for(int i= ChangeTime.GetLength(0) - 1;i >=0;i--)
            {
                if(SystemManager.Instance.GameTime > ChangeTime[i])
                {
                    return strChangeTimeAisatu[i];
                }
            }
        }
        
        if (ForChild && col.gameObject.name.IndexOf("Child") >= 0)
        {
            return strAisatuForChild;
        }

        if (ForCat && col.gameObject.name.IndexOf("nekoS") >= 0)
        {
            return strAisatuForCat;
        }

        return null;
    }

}
