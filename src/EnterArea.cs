/*
 * Reports to SystemManager.VisibleArea, with this trigger's AreaName and num, when a collider
 * tagged MainCamera enters (true) or leaves (false).
 */
using UnityEngine;
using UnityEngine.UI;


public class EnterArea : MonoBehaviour
{
    //他のスクリプトでこのエリアを見えなくさせるために番号付ける
    public int num;
    public string AreaName;


    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "MainCamera")
        {
            SystemManager.Instance.VisibleArea(AreaName, num, true);
        }

    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "MainCamera")
        {
            SystemManager.Instance.VisibleArea(AreaName, num, false);
        }
    }

}
