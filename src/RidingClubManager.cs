/*
 * Spawns riding-club horses on the school ground during a time window and removes them outside it.
 * CharacterBeginCheck decides between showing and hiding; CharacterShow places one horse per
 * second at Point_Horse, and CharacterHide removes every horse nobody is riding. SearchHorse
 * returns the first free horse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Opsive.ThirdPersonController;
public partial class RidingClubManager : MonoBehaviour
{
    public static RidingClubManager Instance;

    bool Showed;
    [SerializeField]
    int MaxHorse;

    [SerializeField]
    Transform[] Point_Horse;

    public RidingClubManager()
    {
        HorseS = new List<GameObject>();
        MaxHorse = 3;
    }
    private void Awake()
    {
        Instance = this;
    }

    public void CharacterBeginCheck()
    {
        if (SystemManager.Instance.m_CharaPlace == SystemManager.PlaceID.SchoolGround)
        {
            // The window is a GameTime between 54000 and 68400, both ends excluded.
            if (SystemManager.Instance.GameTime > 3600 * 15 && SystemManager.Instance.GameTime < 3600 * 19)
            {
                if (!Showed) StartCoroutine(CharacterShow());
            }
            else
            {
                if (Showed) CharacterHide();
            }
        }
    }
    public IEnumerator CharacterShow()
    {
        Showed = true;
        for (int i = 0; i < MaxHorse; i++)
        {
            // Point_Horse needs at least MaxHorse entries; each horse is created as a child of its
            // point.
            HorseS.Add(Instantiate(Horse, Point_Horse[i]));
            yield return new WaitForSeconds(1f);
        }
    }
    public void CharacterHide()
    {
        for (int i=0; i < HorseS.Count; i++)
        {
            // Ridden horses are kept, so Showed stays true until a later check finds them all
            // free.
            if (HorseS[i].GetComponent<RideableObject>().isRiding) continue;
            ObjectPool.Destroy(HorseS[i]);
            HorseS.RemoveAt(i);
            i--;
        }
        if (HorseS.Count == 0) Showed = false;
    }

    /// <summary>
    /// Returns null when there are no horses or every horse is being ridden.
    /// </summary>
    public RideableObject SearchHorse()
    {
        if (HorseS == null || HorseS.Count <= 0) return null;

        for (int i = 0; i < HorseS.Count; i++)
        {
            if (!HorseS[i].GetComponent<RideableObject>().isRiding)
            {
                return HorseS[i].GetComponent<RideableObject>();
            }
        }
        return null;
    }
}
