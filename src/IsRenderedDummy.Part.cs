using UnityEngine;

public partial class IsRenderedDummy
{
    //ダミーが代わりに動かすモブ
    public GameObject MobObj;
}
