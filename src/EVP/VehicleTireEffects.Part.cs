/*
 * Adds a seat type for the driving animation and SirenOFF, which stops an AgentPolice's sound and
 * light on the same car.
 */
using UnityEngine;

namespace EVP
{
    public partial class VehicleTireEffects : MonoBehaviour
    {
        //運転アニメの座席 Noneなら車の名前で決める
        public enum SeatType
        {
            /// <summary>
            /// With None the seat is chosen from the car's name.
            /// </summary>
            None,
            Keitora,
            Miniban,
            Sports,
        }
        public SeatType seatType = SeatType.None;

        //車を降りたらサイレン(パトカーの音とライト)を止める
        public void SirenOFF()
        {
            // If the car has no AgentPolice, the call does nothing.
            AgentPolice ap = GetComponent<AgentPolice>();
            if (ap != null)
            {
                ap.StopSiren();
            }
        }
    }
}
