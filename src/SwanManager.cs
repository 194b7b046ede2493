/*
 * Reveals the SwanS objects one by one, 0.1 seconds apart, through a coroutine, and hides them all
 * at once, skipping any whose SitObject reports sitting.
 */
using System.Collections;
using UnityEngine;

public partial class SwanManager : MonoBehaviour
{
    public static SwanManager Instance;
    private void Awake()
    {
        Instance = this;
    }

    public void SwanShow()
    {
        // The last element is switched on last, so while it is inactive the reveal has not
        // finished and may be started.
        if (!SwanS[SwanS.GetLength(0) - 1].activeSelf)
            StartCoroutine(SwanShowBegin());
    }

    private IEnumerator SwanShowBegin()
    {
        for (int i = 0; i < SwanS.GetLength(0); i++)
        {
            if(!SwanS[i].activeSelf)
                SwanS[i].SetActive(true);

            yield return new WaitForSeconds(0.1f);
        }
    }

    public void SwanHide()
    {
        if (SwanS[0].activeSelf)
        {
            for (int i = 0; i < SwanS.GetLength(0); i++)
            {
                if (SwanS[i].activeSelf && !SwanS[i].GetComponent<Opsive.ThirdPersonController.SitObject>().isSitting())
                    SwanS[i].SetActive(false);
            }
        }
    }
}
