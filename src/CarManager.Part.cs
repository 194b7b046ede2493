/*
 * Declares inspector arrays for the player's cars, patrol cars and their drivers.
 */
using UnityEngine;

public partial class CarManager
{
    //プレイヤーの車
    [SerializeField] GameObject[] MyCars;

    //パトロールカーと、その運転手（PatrolCarsと同じ並び）
    [SerializeField] GameObject[] PatrolCars;
    [SerializeField] GameObject[] Driver;
}
