using UnityEngine;
using Sirenix.OdinInspector;
using DG.Tweening;

public partial class CharaMakeTPCManager : MonoBehaviour
{
    public static CharaMakeTPCManager Instance;

    //制服
    [SerializeField] Material SkirtMate;
    [SerializeField] Texture Skirt_iOSTexture;
    
    void Awake()
    {
        Instance = this;
        Characters = new GameObject[10];
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

}
