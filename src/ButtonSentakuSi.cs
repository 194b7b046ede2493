/*
 * Writes the given choice number to SystemManager.Instance.ChoiceSentakusi.
 */
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;


public class ButtonSentakuSi : MonoBehaviour
{
    public void OnSentakuPress(int Sentaku)
    {
        SystemManager.Instance.ChoiceSentakusi = Sentaku;
    }
}
