/*
 * Reads used memory through an Android Java class and shows it in a UI text, refreshing once every
 * 501 frames.
 */
using UnityEngine;

/// <summary>
/// メモリ使用量を表示してくれるクラス
/// </summary>
public class UIViewUsedMemory : MonoBehaviour {

    [SerializeField]
    private UnityEngine.UI.Text memoryText;
    private int cnt = 0;
    // Update is called once per frame
    void Update () {
        // The count runs from 1 to 501 and resets to 0 on that frame, so the next frame reads
        // again.
        if (cnt == 0)
        {
            cnt++;
        }
        else
        {
            cnt++;
            if (cnt > 500)
            {
                cnt = 0;
            }
            return;
        }
		float usedMemory = 0;
        
		using (AndroidJavaClass ajc = new AndroidJavaClass ("com.veniegames.memorychecker.Main")) {
			usedMemory = ajc.CallStatic<long> ("getUsedMemorySize");
		}

		memoryText.text = (usedMemory / 1024) + "MB";
    }
}
