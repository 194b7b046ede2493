[System.Serializable]
public class Trophy
{
    public enum ID
    {
        None,
        Jugyou_Kateika_Ankou,    //家庭科の授業で暗黒料理を食べさせる
        Jugyou_Kokugo,    //国語の授業で寝る
        Jugyou_PC,  //パソコンの授業で無断でゲームする
        Jugyou_Taiiku_Marathon,  //体育の授業でマラソンしない
        Jugyou_Taiiku_Ballet, //体育の授業でバレーボールしない
        Jugyou_Taiiku_Swim,   //体育の授業でプールに飛び込む
        Event_Ga,  //画鋲イベントでを踏んで痛がる
        Event_Gaikotu,   //外骨格イベントで起動する
        Event_Yakuza,    //ヤクザをやっつける
        Yuenchi_CoffeeCup, //遊園地で、コーヒーカップに乗る
        Yuenchi_FreeFall,   //遊園地で、フリーフォールに乗る
        Yuenchi_Kanransya,   //遊園地で、観覧車に乗る
        Yuenchi_JetCoaster,  //遊園地で、ジェットコースターに乗る
        Yuenchi_SwanBoat,    //遊園地で、白鳥のボートに乗る
        Yuenchi_Teddy,    //遊園地で、アウトラン
        Sushiya_Eat,  //寿司屋でご飯を食べて戻す
        Car230kmh, //230Kmで事故る
        SitMySeat, //俺の席に座る
        Event_Ankou,   //暗黒料理を完食する
        CarSchoolRoof, //車で学校の屋上に登る
        GoumonSankakuMokuba, //拷問で三角木馬で気を失う
        GoumonKousoku, //拷問で拘束されっぱなしになる
        GoumonHarituke, //拷問で釘打たれる
        GoumonDenkiIsu, //拷問で電気椅子で気を失う
        Event_UFO,  //UFO事件で汚染度100%
        Event_Zou,  //象人間と仲良くする
        Jugyou_Eigo,  //英語の授業で教科書読まない
        LikeMinus500, //好感度が天元突破で-500
        LikeMinus100, //好感度が天元突破で-100
        LikePlus100, //好感度一周で+100
        LikePlus200, //好感度二周で+200
        LikePlus300, //好感度三周で+300
        LikePlus400, //好感度四周で+400
        LikePlus500, //好感度無限周回で+500
        Event_LostPerson,  //迷子イベントに迷子を見つけない
        Kill_100over,  //KILL数100で表彰
    }

    public ID tID;
    public bool Clear = false;
    public bool Skip = false;
    public bool Secret = false;
}
