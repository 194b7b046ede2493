using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    void Awake()
    {
        Instance = this;

    }

    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
