/*
 * Info canvas that registers itself as the shared instance, and at Awake clears the death text and
 * hides the death image. MessageProcessingShow records processing time with SystemManager on every
 * call, then shows or hides the processing indicator.
 */
using Opsive.ThirdPersonController.Abilities;
using Opsive.ThirdPersonController.Effects;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public partial class CanvasInfoManager : MonoBehaviour
{
    [SerializeField]
    public static CanvasInfoManager Instance;
	public Text Text_Enemy;
	public Text Text_Friend;
	public Text Text_Pop;
	public Text Text_Lover;
    public Text Text_Dead;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
        Text_Dead.text = string.Empty;
        ImageDead.SetActive(false);
    }

    public void MessageProcessingShow(bool bl)
    {
        SystemManager.Instance.MessageProcessTimePlus();
        // SetActive is called only when the state actually differs, so repeated calls with the
        // same flag leave the object alone.
        if(MessageProcessing.activeSelf != bl) MessageProcessing.SetActive(bl);
    }
}
