/*
 * Declares two inspector-set objects, the dead image and the processing message.
 */
using UnityEngine;

public partial class CanvasInfoManager
{
    [SerializeField] GameObject ImageDead;

    //処理中の表示
    [SerializeField] GameObject MessageProcessing;
}
