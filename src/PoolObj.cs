/*
 * Keeps a generic pool of reusable objects for each type argument T. Create either pops a pooled
 * object or clones the registered original, then calls Init on it. Pool calls Sleep and pushes the
 * object back onto the stack. SetOriginal must run before the first Create on an empty pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// @brief プールオブジェクトクラス
/// ジェネリクスを使って誰でも使えるようにしておく
/// 初期化処理とスリープ処理を任意で実装する
/// </summary>
/// <typeparam name="T">型.</typeparam>
public abstract partial class PoolObj<T> : MonoBehaviour
{
    /// <summary>
    /// The stack is static, so each closed type PoolObj&lt;T&gt; has one stack shared by all of its
    /// instances.
    /// </summary>
    static Stack<T> mObjPool =
        new Stack<T>();

    public abstract void Init();
    public abstract void Sleep();

    /// <summary>
    /// オリジナルオブジェクトを登録する.
    /// </summary>
    /// <param name="origin">オリジナルオブジェクト.</param>
    public static void SetOriginal(GameObject origin)
    {
        mOriginal = origin;
    }

    /// <summary>
    /// プールに対象オブジェクトが在れば取得.
    /// 無ければ新規でインスタンス化する.
    /// </summary>
    /// <returns>インスタンス.</returns>
    public static T Create()
    {
        T t;

        if (mObjPool.Count > 0)
        {
            t = Pop();
        }
        else
        {
            GameObject instance =
                GameObject.Instantiate<GameObject>(mOriginal);

            // Init is called through a cast to PoolObj<T>, which only works when the T component
            // on the clone derives from this class.
            t = instance.GetComponent<T>();
        }

        ((object)t as PoolObj<T>).Init();

        return t;
    }

    static T Pop()
    {
        return mObjPool.Pop();
    }

    /// <summary>
    /// プールオブジェクトを登録.
    /// </summary>
    /// <param name="obj">プールオブジェクト.</param>
    public static void Pool(T obj)
    {
        ((object)obj as PoolObj<T>).Sleep();
        mObjPool.Push(obj);
    }

    /// <summary>
    /// Drops the stack's references without calling Sleep or destroying the pooled objects.
    /// </summary>
    public static void Clear()
    {
        mObjPool.Clear();
    }
}
