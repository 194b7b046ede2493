/*
 * Defines water mesh quality levels whose integer values rise with the effects enabled, from 0
 * with none to 2 with reflection and refraction.
 */
using UnityEngine;

namespace Opsive.ThirdPersonController.Demos.Adventure
{
    /// <summary>
    /// Quality of the water mesh. High quality enables reflection and refraction while medium quality only enables reflection.
    /// </summary>
    public enum WaterQuality
    {
        High = 2,   // Reflection/Refraction
        Medium = 1, // Reflection
        Low = 0     // No reflection/Refraction
    }
}
