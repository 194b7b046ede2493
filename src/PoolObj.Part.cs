using UnityEngine;

public abstract partial class PoolObj<T>
{
    //プールが空の時に複製する元
    static GameObject mOriginal;
}
