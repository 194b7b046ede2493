/*
 * Keeps one persistent list of GameObjects that are destroyed together. Instance finds the scene's
 * DestroyManager on first use and logs an error if there is none.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class DestroyManager : MonoBehaviour
{
    static public DestroyManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (DestroyManager)FindObjectOfType(typeof(DestroyManager));
                if (instance == null)
                {
                    Debug.LogError(typeof(DestroyManager) + "is nothing");
                }
            }
            return instance;
        }
    }
    private static DestroyManager instance;
    public DestroyManager()
    {
        DestroyObj = new List<GameObject>();
    }
    private void Awake()
    {
        // Whichever manager Instance resolves to survives scene loads; every other copy destroys
        // its own GameObject.
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void AddDestroyObj(GameObject obj)
    {
        DestroyObj.Add(obj);
    }
    public void DestoryAll()
    {
        for (int i = 0; i < DestroyObj.Count; i++)
        {
            // Entries already destroyed elsewhere compare equal to null under Unity's overload and
            // are skipped. The list is then emptied, so each object is destroyed only once.
            if (DestroyObj[i] != null) Destroy(DestroyObj[i]);
        }
        DestroyObj.Clear();
    }
}
