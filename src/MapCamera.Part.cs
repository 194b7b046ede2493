/*
 * Holds the inspector-set MapCanvas, MarkGreen and MarkEnemy references; this part has no logic.
 */
using UnityEngine;

public partial class MapCamera
{
    [SerializeField] GameObject MapCanvas;

    //プレイヤーの位置のマークと、敵のマークの元
    [SerializeField] GameObject MarkGreen;
    [SerializeField] GameObject MarkEnemy;
}
