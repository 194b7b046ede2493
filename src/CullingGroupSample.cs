/*
 * Shows or hides each target from its visibility to the main camera and its distance band, using
 * one CullingGroup whose spheres follow the targets.
 */
using UnityEngine;

public class CullingGroupSample : MonoBehaviour
{
    CullingGroup group;
    BoundingSphere[] bounds;
    [SerializeField] Transform[] targets;

    // Use this for initialization
    void Start()
    {
        // CullingGroupを作成
        group = new CullingGroup();

        // カメラから距離で計算する
        group.targetCamera = Camera.main;

        // 距離の計算の起点はカメラとする
        group.SetDistanceReferencePoint(Camera.main.transform);

        // レベルを1,5,10,30,100で設定
        group.SetBoundingDistances(new float[] { 1, 5, 10, 30, 100 });

        // 球を作成
        bounds = new BoundingSphere[targets.Length];
        // One sphere per target, each with radius 1.5; Update fills in the centers.
        for (int i = 0; i < bounds.Length; i++)
        {
            // 球の大きさを設定
            bounds[i].radius = 1.5f;
        }

        // 球を設定
        group.SetBoundingSpheres(bounds);

        // カリング計算する数
        group.SetBoundingSphereCount(targets.Length);

        // コールバック関数を設定
        group.onStateChanged = OnChange;
    }

    /// <summary>
    /// Keeps each sphere on its target, so bounds and targets must stay the same length.
    /// </summary>
    void Update()
    {
        // lock-onオブジェクトの位置を設置
        for (int i = 0; i < bounds.Length; i++)
        {
            // 球の中心位置を設定
            bounds[i].position = targets[i].position;
        }
    }

    void OnDestroy()
    {
        // Dispose releases the group, and nulling it makes a repeat call return early.
        if (group == null) return;
        // コールバックをクリア
        group.onStateChanged -= OnChange;

        // CullingGroupの解放
        group.Dispose();
        group = null;
    }

    // 球の状態が変わった
    void OnChange(CullingGroupEvent ev)
    {
        // イベントのインデックスでオブジェクトを表示/非表示
        targets[ev.index].gameObject.SetActive(ev.isVisible);
        
        // 距離レベルが2より遠ければ非表示
        if (ev.currentDistance > 2)
        {
            // Bands from Start are 0 within 1 unit, 1 up to 5, 2 up to 10, 3 up to 30, 4 up to 100
            // and 5 beyond. A band above 2, farther than 10 units, hides the target even when
            // visible.
            targets[ev.index].gameObject.SetActive(false);
        }

    }
}
