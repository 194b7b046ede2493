/*
 * Prepares the created character once on its first Update, then fades to the Launch scene. It
 * switches gender through CharaMakeManager and logs the same cloth color before and after that
 * switch. It then readies the character, starts the 0.1 second fade and disables itself so Update
 * stops running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGameLaunch : MonoBehaviour
{
    bool Initialize;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("LoadGameLaunch開始！！！！！！！！！！！！！！！！！！！！！！！！！！");
    }

    // Update is called once per frame
    void Update()
    {
        if (!Initialize)
        {
            Debug.Log("Girl L  Color" + 0 + " =" + CharaMakeManager.Instance.GetChangeColor(CharaMakeManager.Instance.ClothMateColorGirl[CharaMakeManager.Instance.ClothNum[1], 0]));
            Initialize = true;
            CharaMakeManager.Instance.ChangeGender();
            Debug.Log("Girl L2  Color" + 0 + " =" + CharaMakeManager.Instance.GetChangeColor(CharaMakeManager.Instance.ClothMateColorGirl[CharaMakeManager.Instance.ClothNum[1], 0]));
            CharaMakeManager.Instance.MakeTPC_Ready();
            FadeManager.Instance.LoadScene("Launch", 0.1f);
            enabled = false;
        }
    }
}
