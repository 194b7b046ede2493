/*
 * Opens and closes a jet pack by scaling it and driving blend shape 0 of its SkinnedMeshRenderer
 * in FixedUpdate. OpenStart and CloseStart set a flag and re-enable the component, and once a
 * phase ends the component disables itself. Finishing the open starts the linked JetPackFire,
 * whose stop in turn calls CloseStart.
 */
using UnityEngine;

public class JetPackOpenClose : MonoBehaviour
{
    public JetPackFireN.JetPackFire m_JetPackFire;
    [SerializeField]
    private bool Open;
    [SerializeField]
    private bool Close;
    SkinnedMeshRenderer m_skin;
    private float value;

    private void Start()
    {
        m_skin = GetComponent<SkinnedMeshRenderer>();
    }

    private void FixedUpdate()
    {
        if (Open == true)
        {
            // Scale rises 0.25 per fixed step: 0, 0.25, 0.5, 0.75, 1, then it clamps at 1.
            if (transform.localScale.x < 1f)
            {
                transform.localScale = new Vector3(transform.localScale.x + 0.25f, transform.localScale.y + 0.25f, transform.localScale.z + 0.25f);
            }
            else
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            // In FixedUpdate, Time.deltaTime gives the fixed step, so the weight gains 300 per
            // second. With a 0.02 s step that is 6 per step, passing 100 on the 17th step.
            value += 100f * Time.deltaTime * 3f;
            if (value > 100f)
            {
                Open = false;
                value = 100f;
                m_JetPackFire.AnimeStart();

            }
            m_skin.SetBlendShapeWeight(0, value);
            if (!Open && !Close)
            {
                enabled = false;
            }

        }
        else if (Close == true)
        {

            value -= 100f * Time.deltaTime * 3f;
            // The mesh shrinks only after the blend weight has reached zero.
            if (value <= 0)
            {
                value = 0f;
                if (transform.localScale.x > 0f)
                {
                    transform.localScale = new Vector3(transform.localScale.x - 0.25f, transform.localScale.y - 0.25f, transform.localScale.z - 0.25f);
                }
                else
                {
                    transform.localScale = new Vector3(0f, 0f, 0f);
                    Close = false;
                }
            }
            else
            {
                m_skin.SetBlendShapeWeight(0, value);
            }
            if (!Close && !Open)
            {
                enabled = false;
            }
        }
    }
    private void Reset()
    {
        value = 0f;
        m_skin = GetComponent<SkinnedMeshRenderer>();
        m_skin.SetBlendShapeWeight(0, 0f);
    }
    public void OpenStart()
    {
        enabled = true;
        Open = true;
        Close = false;
        value = 0f;
    }
    /// <summary>
    /// Keeps value, so closing starts from the current weight.
    /// </summary>
    public void CloseStart()
    {
        enabled = true;
        Close = true;
        Open = false;
    }
}
