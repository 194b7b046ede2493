/*
 * Runs a course whose state is held in Checked: -1 while it is hidden, 0 once armed, and then the
 * number of checkpoints passed. Update watches the player's position to hide or re-arm the course,
 * and while Checked is above zero it fires a bomb wave every three seconds. CheckAdd advances
 * Checked, switching on the next checkpoint or calling Goal after the last one. Hide and Refresh
 * switch barriers, mines and checkpoints together.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SyogaibutuManager : MonoBehaviour
{
    [SerializeField]
    private Transform[] BombPoint;

    [SerializeField]
    public int Checked = -1;
    public bool Goaled = false;

    public static SyogaibutuManager Instance;

    public List<GameObject> Segways = new List<GameObject>();

    private void Awake()
    {
        Instance = this;
        ResetObj();
    }

    private void ResetObj()
    {
        for (int i = 0; i < Baria.GetLength(0); i++)
            Baria[i].SetActive(false);

        for (int i = 0; i < Jirai.GetLength(0); i++)
            Jirai[i].SetActive(false);
        
        for(int i=0;i< CheckPoint.GetLength(0); i++)
            CheckPoint[i].SetActive(false);
    }

    public void Refresh()
    {
        for (int i = 0; i < CheckPoint.GetLength(0); i++)
            CheckPoint[i].SetActive(false);

        for (int i = 0; i < Baria.GetLength(0); i++)
            Baria[i].SetActive(true);

        for (int i = 0; i < Jirai.GetLength(0); i++)
            Jirai[i].SetActive(true);

        // Zero marks the course as armed with no checkpoint passed, which keeps bomb waves off
        // until CheckAdd runs.
        Checked = 0;
        Goaled = false;
    }

    public void Hide()
    {
        ResetObj();

        Checked = -1;
        Goaled = false;
    }

    public void CharacterSet(int grade, int room)
    {
        GameObject[] obj = StudentManager.Instance.GetStudentsObj(grade, room);

        // StartPoint index 0 is kept for the player character, so students start at 1. The student
        // array therefore needs at least as many entries as StartPoint.
        for (int i = 1; i < StartPoint.GetLength(0); i++)
        {
            obj[i].GetComponent<Opsive.ThirdPersonController.RigidbodyCharacterController>().TryStopAllAbilities();

            obj[i].transform.SetPositionAndRotation(StartPoint[i].transform.position, StartPoint[i].transform.rotation);
            if(!obj[i].activeSelf)
                obj[i].SetActive(true);
        }

        SystemManager.Instance.m_Character.transform.transform.SetPositionAndRotation(StartPoint[0].transform.position, StartPoint[0].transform.rotation);
    }

    public void GameStart()
    {
        StartTrigger.SetActive(false);
        Checked = 0;

        Baria[0].SetActive(true);

        CharacterSet(2, 2);

        Baria[0].SetActive(false);
    }

    public void End()
    {
        Hide();
        gameObject.SetActive(false);
    }

    private void Update()
    {
        Vector3 pos = SystemManager.Instance.m_Character.transform.position;
        // The course is the rectangle x 15 to 232, z 207 to 335. Leaving it calls Hide only once,
        // because Hide sets Checked to -1. Entering it with Checked below zero re-arms it once
        // through Refresh.
        if (pos.x < 15f || pos.x > 232f || pos.z < 207f || pos.z > 335f)
        {
            if(Checked >= 0)
            {
                Debug.Log("Hide " + pos);
                Hide();
            }
        }
        else if(Checked < 0)
        {
            Refresh();
        }

        // While no checkpoint is passed, bTimer keeps falling below zero, so the first wave fires
        // on the first frame that Checked reaches 1 and then every 3 seconds.
        if (Checked > 0 && bTimer <= 0f)
        {
            BombON();
            bTimer = 3f;
        }
        else
        {
            bTimer -= Time.deltaTime*1f;
        }
    }

    float bTimer = 0f;

    public void BombON()
    {
        for (int i = 0; i < BombPoint.GetLength(0); i++)
        {
            // The points used run from (Checked-1)*2 through Checked*6 inclusive. With Checked 1
            // that is points 0 to 6, and with Checked 2 it is points 2 to 12.
            if(((Checked-1)*2) > i)
            {
                continue;
            }
            else if(i > (Checked*6))
            {
                break;
            }

            GameObject bomb = Opsive.ThirdPersonController.ObjectPool.Spawn(Bomb, BombPoint[i].transform.position, Bomb.transform.localRotation);
            Opsive.ThirdPersonController.Grenade explosive = bomb.GetComponent<Opsive.ThirdPersonController.Grenade>();
            explosive.ApplyThrowForce(BombPoint[i].gameObject, Vector3.up, Vector3.zero);
        }
    }

    public void CheckAdd()
    {
        Checked++;
        // Reaching the checkpoint count ends at Goal instead of indexing past the array.
        if (Checked >= CheckPoint.GetLength(0))
        {
            Goal();
        }
        else
        {
            CheckPoint[Checked].SetActive(true);
        }
    }

    public void SegwayRide(bool bl)
    {
        // Only a valid current checkpoint is switched; at -1 or after the last one the call does
        // nothing.
        if(Checked >= 0 && Checked < CheckPoint.GetLength(0))
            CheckPoint[Checked].SetActive(bl);
    }

    public void Goal()
    {
        Goaled = true;
    }

}
