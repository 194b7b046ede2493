using UnityEngine;

public class AnkouEventManager : MonoBehaviour
{
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }
}
