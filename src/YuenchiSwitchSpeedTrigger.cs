/*
 * Lets a player who enters a trigger zone step the speed of a rotating attraction and its
 * animators up or down. Start reads the current speed from the rotator and then from the first
 * animator, so the animator's value wins when both are set. Entering the zone opens a two-choice
 * prompt that shows Min, the current Speed and Max. SpeedUp or SpeedDown then changes Speed by
 * Value, keeps it within range, and SpeedEnter writes it to every target.
 */
using UnityEngine;

public class YuenchiSwitchSpeedTrigger : MonoBehaviour
{
    [SerializeField]
    private AnimeRotate m_AnimeRotate = null;
    [SerializeField]
    private Animator[] Aclips = null;
    public float Speed = 0;
    public float Min = 0;
    public float Value = 5;
    public float Max = 100;

    private string[] strs = { "提速", "减速" };

    // Start is called before the first frame update
    void Start()
    {
        if (m_AnimeRotate != null)
        {
            Speed = m_AnimeRotate.speed;
        }
        if (Aclips != null && Aclips.GetLength(0) > 0)
        {
            Speed = Aclips[0].speed;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Other trigger colliders and anything not tagged Player are ignored, so only the player's
        // solid collider opens the prompt.
        if (other.isTrigger || other.tag != "Player")
        {
            return;
        }
        SystemManager.Instance.ShowSentakusi(Min.ToString() + "   /      [ 速度  " + Speed + " ]     /   " + Max.ToString()
            , strs, null, this.gameObject, SentakuManager.Sentaku.SpeedUpDown);
    }

    public void SpeedUp()
    {
        Speed += Value;
        // Starting at 1 with Value 5, the step gives 6, which is lowered to 5, so later steps land
        // on 10, 15 and so on.
        if (Speed == 6 || Speed == 11 || Speed == 51)
        {
            Speed--;
        }
        if (Speed == 5.3f)
        {
            Speed = 5;
        }

        // The Max clamp comes after the adjustments above, so they can never push Speed past it.
        if (Speed > Max)
        {
            Speed = Max;
        }
        SpeedEnter();
    }

    public void SpeedDown()
    {
        Speed -= Value;
        if (Speed < Min)
        {
            Speed = Min;
        }
        SpeedEnter();
    }

    private void SpeedEnter()
    {
        if (m_AnimeRotate != null)
        {
            m_AnimeRotate.speed = Speed;
        }
        if (Aclips != null)
        {
            int max = Aclips.GetLength(0);
            for (int nCount = 0; nCount < max; nCount++)
            {
                Aclips[nCount].speed = Speed;
            }
        }
    }

}
