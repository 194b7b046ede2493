using System.Collections.Generic;
using UnityEngine;

public partial class DestroyManager
{
    //次にタイトルへ戻った時に削除するオブジェクト
    List<GameObject> DestroyObj;
}
