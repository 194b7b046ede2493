/*
 * Passes the entry or exit of a Player- or Car-tagged collider to YakuzaEventManager. It acts only
 * for the event matching triggerType and picks the action by Area. Entries switch spawned yakuza
 * to attack, spawn a room's wave or show the corridor group; exits hide the boss or the corridor
 * group.
 */
using UnityEngine;

public class YakuzaEventAreaTrigger : MonoBehaviour
{
    public enum TriggerType
    {
        Enter,
        Exit,
    }

    public TriggerType triggerType;

    public YakuzaEventManager.Place Area;

    private void OnTriggerEnter(Collider other)
    {
        if ((other.tag != "Player" && other.tag != "Car") || triggerType != TriggerType.Enter)
        {
            return;
        }

        if (Area == YakuzaEventManager.Place.Hiroma)
        {
            YakuzaEventManager.Instance.YakuzaAIChangeToAttackerStart();
        }

        if (Area == YakuzaEventManager.Place.Jimusyo)
        {
            Debug.Log("入った！" + Area);
            YakuzaEventManager.Instance.Yakuza_SetActive(Area);
        }

        if (Area == YakuzaEventManager.Place.Rouya)
        {
            Debug.Log("入った！" + Area);
            YakuzaEventManager.Instance.YakuzaRouya_SetActive(true);
        }
        if (Area == YakuzaEventManager.Place.Kumityo)
        {
            Debug.Log("入った！" + Area);
            YakuzaEventManager.Instance.Yakuza_SetActive(Area);
        }


    }

    private void OnTriggerExit(Collider other)
    {
        // Logs for every collider, before the tag and type filter.
        Debug.Log("Yakuza Trigger Exit出た！");
        if ((other.tag != "Player" && other.tag != "Car") || triggerType != TriggerType.Exit)
        {
            return;
        }

        if (Area == YakuzaEventManager.Place.Out)
        {
            // The boss is hidden only when the player is more than 50 units from it and the
            // boss-room flag is false.
            if (SystemManager.Instance.GetDistancePlayer(YakuzaEventManager.Instance.KumityouObj.transform.position) > 50 &&
                YakuzaEventManager.Instance.EnterKumityoShitsu == false)
            {
                YakuzaEventManager.Instance.KumityouObj.SetActive(false);
            }
        }

        if (Area == YakuzaEventManager.Place.Hiroma)
        {
            YakuzaEventManager.Instance.YakuzaRouya_SetActive(false);
            // Clearing this lets the next Kumityo entry set up the boss room again.
            YakuzaEventManager.Instance.EnterKumityoShitsu = false;
        }


    }

}
