/*
 * A UI label that shows its key in the current language. The key is set in the inspector, or is
 * the label's own text when left empty. ChangeImage redraws the label after a language change.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeUI : MonoBehaviour
{
    [SerializeField]
    private string Key = string.Empty;

    private Text m_Text;

    void Awake()
    {
        m_Text = GetComponent<Text>();
        if (string.IsNullOrEmpty(Key) && m_Text != null)
        {
            Key = m_Text.text;
        }
    }

    void Start()
    {
        ChangeImage();
    }

    public void ChangeImage()
    {
        if (m_Text == null)
        {
            return;
        }
        Localize localize = SingletonMonoBehaviour<Localize>.Instance;
        if (localize != null)
        {
            m_Text.text = localize.FindKey(Key);
        }
    }
}
