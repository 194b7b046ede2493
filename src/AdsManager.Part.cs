using UnityEngine;

public partial class AdsManager
{
    //動画リワードのオブジェクト（シーンから探す）
    GameObject rewardObject;
}
