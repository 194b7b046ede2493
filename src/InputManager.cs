using UnityEngine;
using UnityEngine.UI;

public class InputManager : MonoBehaviour
{
    public static InputManager Instance;
    public InputField inputField;

    void Awake()
    {
        Instance = this;
        //Inputfield
        inputField = GetComponent<InputField>();

        
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void InputName()
    {
        CharaMakeManager.Instance.SetName(inputField.text);
    }


}
