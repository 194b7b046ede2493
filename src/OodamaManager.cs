/*
 * Runs a ball game inside a fixed rectangle of the map. While the player is inside, the start
 * trigger is shown; leaving the rectangle calls Hide, which resets the scores and state. GameStart
 * moves the player and the students to their start points and sets Checked to 1. From then on,
 * Update spawns a wave of grenades from BombPoint every 3 seconds. Goal scores a point once,
 * updates the score text and puts everyone back on the start points.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using UnityEngine.Networking;

public partial class OodamaManager : MonoBehaviour
{
    [SerializeField]
    int scoreA;
    [SerializeField]
    int scoreB;

    [SerializeField]
    UnityEngine.Transform[] BombPoint;
    [SerializeField]
    float TimeLimit = 180;
    /// <summary>
    /// A value of -1 means reset or outside the area; values above 0 turn on the grenade waves and
    /// choose which BombPoint indices BombON uses.
    /// </summary>
    [SerializeField]
    int Checked = -1;
    float bTimer;
    public static OodamaManager Instance;

    bool Goaled;
    void Awake()
    {
        Instance = this;
        ResetObj();
    }

    private void ResetObj()
    {
        scoreA = 0; scoreB = 0;
        Goaled = false;
        Checked = -1;
    }
    public void Refresh()
    {
        StartTrigger.SetActive(true);
    }
    public void Hide()
    {
        ResetObj();
    }

    public void RestartAfterGoal()
    {
        CharacterSet(2, 2);
        Goaled = false;
    }
    public void CharacterSet(int c, int r)
    {
        GameObject[] players = StudentManager.Instance.GetStudentsObj(c, r);

        // Index 0 is skipped because StartPoint[0] is used for the player character after the
        // loop; players is indexed in step with StartPoint, so it needs at least as many entries.
        for (int i = 1; i < StartPoint.GetLength(0); i++)
        {
            players[i].GetComponent<RigidbodyCharacterController>().TryStopAllAbilities();
            players[i].transform.SetPositionAndRotation(StartPoint[i].transform.position, StartPoint[i].transform.rotation);
            if (!players[i].activeSelf) players[i].SetActive(true);
        }
        SystemManager.Instance.m_Character.transform.transform.SetPositionAndRotation(StartPoint[0].transform.position, StartPoint[0].transform.rotation);
    }

    public void GameStart()
    {
        StartTrigger.SetActive(false);
        Checked = 1;
        CharacterSet(2, 2);
        SystemManager.Instance.m_CanvasScore.SetActive(true);
    }
    public void End()
    {
        Hide();
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        TimeLimit -= Time.deltaTime;

        Vector3 pos = SystemManager.Instance.m_Character.transform.position;
        // The area is x 15 to 232 and z 207 to 335; for example, a player at x 10 is outside, and
        // if Checked is 0 or more everything is reset.
        if (pos.x < 15 || pos.x > 232 || pos.z < 207 || pos.z > 335)
        {
            if (Checked >= 0)
            {
                Debug.Log("Hide " + pos);
                Hide();
            }
        }
        else
        {
            if (Checked < 0) Refresh();
        }

        // bTimer keeps counting down below zero before a game starts, so the first wave spawns on
        // the first frame after GameStart and the next one 3 seconds later.
        if (Checked > 0 && bTimer <= 0)
        {
            BombON();
            bTimer = 3;
        }
        else
        {
            bTimer -= Time.deltaTime * 1;
        }
    }

    public void BombON()
    {
        for (int i = 0; i < BombPoint.GetLength(0); i++)
        {
            // With Checked 1 no index is skipped and the loop returns once i passes 6, so points 0
            // to 6 each spawn one grenade; with Checked 2 it would use points 2 to 12.
            if ((Checked - 1) * 2 > i) continue;
            if (i > Checked * 6) return;
            var bomb = ObjectPool.Spawn(Bomb, BombPoint[i].transform.position, Bomb.transform.localRotation);
            bomb.GetComponent<Grenade>().ApplyThrowForce(BombPoint[i].gameObject, Vector3.up, Vector3.zero);
        }
    }

    public void Goal(int AB)
    {
        if (Goaled) return;

        // AB 0 scores for A and AB 1 for B; any other value changes no score but still resets
        // positions.
        if (AB == 0) scoreA++;
        if (AB == 1) scoreB++;

        SystemManager.Instance.m_CanvasScoreText.text = scoreA + " - " + scoreB;
        Goaled = true;
        RestartAfterGoal();
    }
}
