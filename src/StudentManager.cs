/*
 * Keeps the school's students and teachers in one scene-wide instance and drives when each student
 * is activated and given AI. Awake sets Instance and fills six per-class hide tables. Start
 * registers the teachers and staggers one coroutine per class that gives each student its move
 * lists and activates it. Characters put to sleep are queued by AddWakeUpObj; Update later revives
 * or repositions them one at a time and restarts their class AI through ReStartAI_School. A
 * five-step student-count level, changed by StudentsMinus and StudentsPlus, uses the same tables
 * to show or hide students and to update the count text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

//###########################################################
//Studentsを管理する
//###########################################################
public partial class StudentManager:MonoBehaviour
{
	//起床処理中の生徒のインデックス
	private int count;

	//最大人数
	private int MaxCnt = 150;

	//いま処理をしているクラスを表す
	private int NowClass = (int)SystemManager.ClassRoom.Ikyuuichi;


	//クラスごとの登校ＡＩ制御用配列
	[SerializeField] CharacterAI_Set[] AISet1_1 = null;
	/// <summary>
	/// Like AISet1_1, each class array is indexed by SystemManager.Instance.week in the SetAI
	/// methods, GetAI_School and ReStartAI_School, so it needs an element for every week value in
	/// use.
	/// </summary>
	[SerializeField] CharacterAI_Set[] AISet1_2 = null;
	[SerializeField] CharacterAI_Set[] AISet2_1 = null;
	[SerializeField] CharacterAI_Set[] AISet2_2 = null;
	[SerializeField] CharacterAI_Set[] AISet3_1 = null;
	[SerializeField] CharacterAI_Set[] AISet3_2 = null;
	CharacterAI_Set[] AISet_GotoSchool  = new CharacterAI_Set[150];

	//昼休みのＡＩ制御用配列
	[SerializeField] CharacterAI_Set[] AISet_Lunch = null;
	
	//下校のＡＩ制御用配列
	[SerializeField] CharacterAI_Set AISet_AfterSchool_GotoHome = null;
	/// <summary>
	/// AISet_AfterSchool_GotoHome is also GetAI_Club's fallback for any club value without its own
	/// case.
	/// </summary>
	[SerializeField] CharacterAI_Set AISet_AfterSchool_GotoConveni = null;
	[SerializeField] CharacterAI_Set AISet_AfterSchool_GotoCafe = null;

	/// <summary>
	/// GetAI_Club returns one of these per club, reading its move list with GetNextMove.
	/// </summary>
	[SerializeField] CharacterAI_Set AISet_Club_BaseBall = null;
	[SerializeField] CharacterAI_Set AISet_Club_Baske = null;
	[SerializeField] CharacterAI_Set AISet_Club_Rikujo = null;
	[SerializeField] CharacterAI_Set AISet_Club_Swim = null;
	[SerializeField] CharacterAI_Set AISet_Club_Ride = null;
	[SerializeField] CharacterAI_Set AISet_Club_Book = null;
	[SerializeField] CharacterAI_Set AISet_Club_StudentCouncil = null;

	//休日のＡＩ制御用配列
	[SerializeField] CharacterAI_Set[] AISet_Holiday = null;

	//生徒の数
	public enum HowMany{Max=0,Many,Normal,Few,VeryLittle};
	/// <summary>
	/// The level's int value, 0 for Max up to 4 for VeryLittle, is the last row applied from each
	/// Outc table: rows 0 through that value are all hidden.
	/// </summary>
	public HowMany NumberOfStudents = HowMany.Many;
	//生徒の数を表示するText
	[SerializeField] Text textNumberOfStudents = null;
	
	//教師の数
	private int teacherMax = 9;

	//MAX時の生徒の数
	private int Max = 16;

	//5段階での生徒の数,見えなくなる生徒の配列
	int[,] Outc1_1 = new int[5,5];
	/// <summary>
	/// Each class has one table. Row r lists up to five indexes into that class's Students array
	/// that are hidden from level r onward, and -1 marks an empty slot. Because levels add up, Few
	/// (3) hides every index in rows 0 to 3.
	/// </summary>
	int[,] Outc1_2 = new int[5,5];
	int[,] Outc2_1 = new int[5,5];
	int[,] Outc2_2 = new int[5,5];
	int[,] Outc3_1 = new int[5,5];
	int[,] Outc3_2 = new int[5,5];
	
//=====================================================
	public static StudentManager Instance;
//=====================================================
	void Awake ()
	{
		// Instance is set in Awake so that it is ready before Start methods run.
		Instance = this;

		// Teachers is sized here so that Start can write its teacherMax slots in order.
		Teachers = new GameObject[teacherMax];

		//見えなくなる生徒の配列初期化処理
		for(int i=0; i<Outc1_1.GetLength(0); ++i){
			// A loop index is always 0 or more and can never equal -1, so an unused slot hides
			// nobody.
			for(int j=0; j<Outc1_1.GetLength(1); ++j){
				//見えなくなる生徒がいなかったら-1をセットする
				Outc1_1[i,j] = -1;
			}
		}
		for(int i=0; i<Outc1_2.GetLength(0); ++i){
			for(int j=0; j<Outc1_2.GetLength(1); ++j){
				//見えなくなる生徒がいなかったら-1をセットする
				Outc1_2[i,j] = -1;
			}
		}
		for(int i=0; i<Outc2_1.GetLength(0); ++i){
			for(int j=0; j<Outc2_1.GetLength(1); ++j){
				//見えなくなる生徒がいなかったら-1をセットする
				Outc2_1[i,j] = -1;
			}
		}
		for(int i=0; i<Outc2_2.GetLength(0); ++i){
			for(int j=0; j<Outc2_2.GetLength(1); ++j){
				//見えなくなる生徒がいなかったら-1をセットする
				Outc2_2[i,j] = -1;
			}
		}
		for(int i=0; i<Outc3_1.GetLength(0); ++i){
			for(int j=0; j<Outc3_1.GetLength(1); ++j){
				//見えなくなる生徒がいなかったら-1をセットする
				Outc3_1[i,j] = -1;
			}
		}
		for(int i=0; i<Outc3_2.GetLength(0); ++i){
			for(int j=0; j<Outc3_2.GetLength(1); ++j){
				//見えなくなる生徒がいなかったら-1をセットする
				Outc3_2[i,j] = -1;
			}
		}
		
		//５段階、４人減らす
		Outc1_1[0,0] = 14;
		
		// For 1-1, rows 1 and 2 stay empty, so Many and Normal hide only index 14. Few adds 1 and
		// 3, and VeryLittle adds 5, 7, 11 and 13, hiding 7 students in all.
		Outc1_1[3,0]  = 1;
		Outc1_1[3,1]  = 3;

		Outc1_1[4,0]  = 5;
		Outc1_1[4,1]  = 7;
		Outc1_1[4,2]  = 11;
		Outc1_1[4,3]  = 13;
		
		
		//５段階、５人減らす
		Outc1_2[0,0]  = 4;
		// Column 2 of row 0 stays -1, so Max hides 4, 6, 11 and 13 here. Slots need not be filled
		// in column order, as row 1 shows.
		Outc1_2[0,1]  = 6;
		Outc1_2[0,3]  = 11;
		Outc1_2[0,4]  = 13;
		
		Outc1_2[1,0]  = 2;
		Outc1_2[1,2]  = 9;
		Outc1_2[1,1]  = 14;

		Outc1_2[2,0]  = 0;
		Outc1_2[2,1]  = 8;

		Outc1_2[3,0]  = 5;
		Outc1_2[3,1]  = 12;

		Outc1_2[4,0]  = 1;
		Outc1_2[4,1]  = 7;


		//５段階、５人減らす
		Outc2_1[0,0]  = 4;
		Outc2_1[0,1]  = 6;
		Outc2_1[0,2]  = 8;
		Outc2_1[0,3]  = 12;

		Outc2_1[1,0]  = 7;
		Outc2_1[1,1]  = 9;
		Outc2_1[1,4]  = 14;

		Outc2_1[2,0]  = 2;
		Outc2_1[2,1]  = 11;
		
		Outc2_1[3,0]  = 3;
		Outc2_1[3,1]  = 10;

		Outc2_1[4,0]  = 5;
		Outc2_1[4,1]  = 15;


		//５段階、５人減らす
		Outc2_2[0,0]  = 0;
		Outc2_2[0,1]  = 2;
		Outc2_2[0,2]  = 9;

		Outc2_2[1,0]  = 7;
		Outc2_2[1,4]  = 14;

		Outc2_2[2,0]  = 4;
		Outc2_2[2,1]  = 13;
		
		Outc2_2[3,3]  = 12;
		Outc2_2[3,0]  = 3;
		Outc2_2[3,1]  = 11;

		Outc2_2[4,0]  = 6;
		Outc2_2[4,1]  = 8;
		Outc2_2[4,2]  = 10;

		
		//５段階、５人減らす
		Outc3_1[0,0]  = 5;
		Outc3_1[0,1]  = 7;
		Outc3_1[0,2]  = 9;
		Outc3_1[0,3]  = 11;
		Outc3_1[0,4]  = 13;

		Outc3_1[1,0]  = 3;
		Outc3_1[1,1]  = 8;

		Outc3_1[2,0]  = 1;
		Outc3_1[2,1]  = 14;

		Outc3_1[3,0]  = 2;
		Outc3_1[3,1]  = 9;

		Outc3_1[4,0]  = 4;
		Outc3_1[4,1]  = 12;


		//５段階、５人減らす
		Outc3_2[0,0]  = 1;
		Outc3_2[0,1]  = 3;
		Outc3_2[0,2]  = 5;
		Outc3_2[0,3]  = 12;

		Outc3_2[1,0]  = 4;
		Outc3_2[1,1]  = 8;

		Outc3_2[2,0]  = 7;
		Outc3_2[2,1]  = 13;

		Outc3_2[3,0]  = 2;
		Outc3_2[3,1]  = 14;

		Outc3_2[4,0]  = 11;
		Outc3_2[4,1]  = 9;
		// Index 0 can be hidden too; only -1 means an empty slot.
		Outc3_2[4,2]  = 0;
	}

	// Use this for initialization
	void Start ()
	{
		int cnt = 0;

		// The order of these writes fixes each teacher's index in Teachers. Exactly 9 slots are
		// written to match teacherMax, so another teacher needs teacherMax raised as well.
		Teachers[cnt] = Teacher_Kokugo;
		++cnt;

		Teachers[cnt] = Teacher_Rika;
		++cnt;

		Teachers[cnt] = Teacher_Sugaku;
		++cnt;

		Teachers[cnt] = Teacher_Ongaku;
		++cnt;

		Teachers[cnt] = Teacher_Kateika;
		++cnt;

		Teachers[cnt] = Teacher_PC;
		++cnt;

		Teachers[cnt] = Teacher_TaiikuMan1;
		++cnt;

		Teachers[cnt] = Teacher_TaiikuWoMan1;
		++cnt;

		Teachers[cnt] = Teacher_Kyoto;
		++cnt;
		
		//メモリが少ない場合は
		//学校へ登校するＡＩは
		//せずに、教室にいるＡＩのみに
		//する
		if(SystemManager.Instance.isLowMemory==false){
			// Under low memory none of the six SetAI calls run, so this start-up path activates no
			// students.
			SetAI1_1();
		}

		//メモリが少ない場合は
		//学校へ登校するＡＩは
		//せずに、教室にいるＡＩのみに
		//する
		if(SystemManager.Instance.isLowMemory==false){
			// Invoke calls each class method by name after a delay in seconds: 1-2 at 4, 2-1 at 8,
			// 2-2 at 16, 3-1 at 24 and 3-2 at 32. A class of 16 shown students at 0.2 s each takes
			// about 3.2 s, which is inside the smallest 4 s gap. Renaming a SetAI method breaks
			// its string call without a compile error.
			Invoke("SetAI1_2",4.0f);
		}
		//順番に１クラスが終わってからアクティブする
		//１クラスがアクティブになってから２クラスがアクティブになる
		if(SystemManager.Instance.isLowMemory==false){
			Invoke("SetAI2_1",8);
		}
		if(SystemManager.Instance.isLowMemory==false){
			Invoke("SetAI2_2",16);
		}
		if(SystemManager.Instance.isLowMemory==false){
			Invoke("SetAI3_1",24);
		}
		if(SystemManager.Instance.isLowMemory==false){
			Invoke("SetAI3_2",32);
		}
		
		// The field's initial 150 is replaced here by SystemManager's MaxCharacter.
		MaxCnt = SystemManager.Instance.MaxCharacter;
	}


	public bool WeaponShopCheck()
	{
		// Clerks[4] is shown or hidden to match the save data's weapon-shop check, and that
		// check's result is returned.
		bool hasWeapon = SaveGameManager.Instance.CheckWeaponShop();

		Clerks[4].SetActive(
		SaveGameManager.Instance.CheckWeaponShop());

		return hasWeapon;
	}

	public bool isVisibleWeaponShop()
	{
		// This reads the state back from the object, so it reflects the last WeaponShopCheck or
		// any other change to Clerks[4].
		return Clerks[4].activeSelf;
	}

	//１年１組
	void SetAI1_1()
	{
		// NowClass keeps its initial value Ikyuuichi here. SetAICor picks the class from the first
		// student's ID, not from NowClass.
		SetAI(Students1_1,AISet1_1[SystemManager.Instance.week]);
	}
	//２年１組
	void SetAI2_1()
	{
		NowClass = (int)SystemManager.ClassRoom.Nikyuuichi;
		Debug.Log("Max2_1 "+Max);
		SetAI(Students2_1,AISet2_1[SystemManager.Instance.week]);
	}
	//３年１組
	void SetAI3_1()
	{
		NowClass = (int)SystemManager.ClassRoom.Sankyuuichi;
		Debug.Log("Max3_1 "+Max);
		SetAI(Students3_1,AISet3_1[SystemManager.Instance.week]);
	}
	//１年２組
	void SetAI1_2()
	{
		NowClass = (int)SystemManager.ClassRoom.Ikyuuni;
		Debug.Log("Max1_2 "+Max);
		SetAI(Students1_2,AISet1_2[SystemManager.Instance.week]);
	}
	//２年２組
	void SetAI2_2()
	{
		NowClass = (int)SystemManager.ClassRoom.Nikyuuni;
		Debug.Log("Max2_2 "+Max);
		SetAI(Students2_2,AISet2_2[SystemManager.Instance.week]);
	}
	//３年２組
	void SetAI3_2()
	{
		NowClass = (int)SystemManager.ClassRoom.Sankyuuni;
		Debug.Log("Max3_2 "+Max);
		SetAI(Students3_2,AISet3_2[SystemManager.Instance.week]);
	}

	//１クラスあたり、すべてのＡＩ制御するのが重くなるため
	//フレームを区切ることで処理を分散させる
	void SetAI(GameObject[] obj,CharacterAI_Set aiset)
	{
		// Each call starts its own coroutine, so one class's setup can overlap another's if the
		// Invoke gaps were shortened.
		StartCoroutine(SetAICor(obj,aiset));	
	}

	IEnumerator SetAICor(GameObject[] obj,CharacterAI_Set aiset)
	{
		// Max (16) caps how many non-null entries one class coroutine processes.
		int loopMax = Max;   		// 処理するオブジェクト数
		int loopCnt = 0;			// 処理速度計算用カウンタ
		
		// The class is read from obj[0]'s ID and then used for every entry, so slot 0 must hold a
		// student with a CharacterStatus.
		int class_id = GetClassroomFromID(obj[0].GetComponent<CharacterStatus>().ID);

		//まずは、
		//キャラクター全部あるかどうかを判定する
		//オートマトンがないキャラクターについて
		for(int i=0;i<obj.GetLength(0);++i){
			if(obj[i]==null){
				continue;
			}

			// A missing CharacterAI_Time is added here, so the later steps can use ai without a
			// null check.
			CharacterAI_Time ai = obj[i].GetComponent<CharacterAI_Time>();
			if(ai == null){
				ai = obj[i].AddComponent<CharacterAI_Time>();
			}

			GotoSchoolAIset gotoai = obj[i].GetComponent<GotoSchoolAIset>();
			// A student with a go-to-school AI gets that sequence first and the class sequence
			// appended after it. Sets whose name contains "Yuenchi" skip the go-to-school step and
			// use only the class sequence.
			if(gotoai != null && gotoai.GotoSchoolAI != null
				&& aiset.name.IndexOf("Yuenchi") == -1){

				ai.SetNextMove(gotoai.GotoSchoolAI.GetNextMove());

				//登校A→次のオートマトンへ遷移した時間を取得しているため
				//登校Aを開始する時間にさらに遷移した時間を足すことで一致する
				CharacterAI_Time.Times gotoSchoolBegin = gotoai.GotoSchoolAI.AItime[0].BeginTimeE;

				//Wakeupに登校時刻を入力する
				obj[i].GetComponent<CharacterAI>().WakeupTime = gotoSchoolBegin.Getfloat();

				// The last go-to-school move (index count-1) gets the go-to-school begin time and
				// the class set's end time for entry 0, so the appended class moves follow on from
				// it.
				ai.SetTimeNextMove(ai.GetNextMoveCnt()-1,
					gotoSchoolBegin,
					//教室→次へ遷移時刻取得
					aiset.GetEndTime(0));

				ai.SetAddNextMove(aiset.GetNextMove());
			}
			else{
				ai.SetNextMove(aiset.GetNextMove());
			}
			
			//メッセージの掲示板のアクティブを
			//オンにする
			//中でMessageProcessingShowするかも
			//判定して
			CanvasInfoManager.Instance.MessageProcessingShow(true);
			
			// loopCnt rises before the limit test. With Max at 16, the 17th non-null entry breaks
			// the loop after its move lists are set but before it is activated.
			++loopCnt;
			
			if(loopMax < loopCnt){
				Debug.Log ("SetAICor max "+loopMax +" make"+loopCnt);
				break;
			}
			
			//1クラス16人
			//クラス毎にアクティブにする生徒数を
			//制御できる
			//16～14人ぐらいが適している
			//12人以下ぐらいになると
			//登校しているのに別の場所にいたり
			//フザケている生徒が目立ち始める
			if(ShouldVisibleStudent(i,class_id,HowMany.Max)==false){
				yield return new WaitForSeconds(0.1f);
				continue;
			}
			
			
			// The object is activated before ai.Next, so the first area AI starts on an active
			// object.
			obj[i].SetActive(true);
			
			//遷移ＡＩを何も開始していない
			//状態にする
			ai.NowState = -1;
			
			//最初のエリアＡＩをスタートする
			ai.Next(true);
			
			// The 0.2 s wait spreads the activation of one class over several frames.
			yield return new WaitForSeconds(0.2f);
		}
	}



	//クラスの種類とオートマトンをＡＩ制御に使うデータを取得する
	public CharacterAI_Time.NextMove []GetAI_School(int ID)
	{
	    // The class comes from the ID ranges in GetClassroomFromID, so an ID outside 1 to 96 gives
	    // -1 and the method returns null.
	    int classid = GetClassroomFromID(ID);
		if(classid == (int)SystemManager.ClassRoom.Ikyuuichi){
			return AISet1_1[SystemManager.Instance.week].GetNextMove();
		}
		if(classid == (int)SystemManager.ClassRoom.Ikyuuni){
			return AISet1_2[SystemManager.Instance.week].GetNextMove();
		}
		if(classid  == (int)SystemManager.ClassRoom.Nikyuuichi){
			return AISet2_1[SystemManager.Instance.week].GetNextMove();
		}
		if(classid  == (int)SystemManager.ClassRoom.Nikyuuni){
			return AISet2_2[SystemManager.Instance.week].GetNextMove();
		}
		if(classid  == (int)SystemManager.ClassRoom.Sankyuuichi){
			return AISet3_1[SystemManager.Instance.week].GetNextMove();
		}
		if(classid  == (int)SystemManager.ClassRoom.Sankyuuni){
			return AISet3_2[SystemManager.Instance.week].GetNextMove();
		}
		return null;
	}

	
	//クラブのＡＩ制御に使うＡＩデータを取得する
	public CharacterAI_Time.NextMove[] GetAI_Club(
		CharacterStatus.Club ClubName)
	{
		// Clubs without a case here, including any value added to the enum later, fall through to
		// the go-home set.
		switch(ClubName){
			case CharacterStatus.Club.BaseBall:
				return AISet_Club_BaseBall.GetNextMove();
			case CharacterStatus.Club.Basket:
				return AISet_Club_Baske.GetNextMove();
			case CharacterStatus.Club.Rikujo:
				return AISet_Club_Rikujo.GetNextMove();
			case CharacterStatus.Club.Swim:
				return AISet_Club_Swim.GetNextMove();
			case CharacterStatus.Club.Ride:
				return AISet_Club_Ride.GetNextMove();
			case CharacterStatus.Club.Book:
				return AISet_Club_Book.GetNextMove();
			case CharacterStatus.Club.StudentCouncil:
				return AISet_Club_StudentCouncil.GetNextMove();
		}

		//ない場合はとりあえず帰るＡＩをセットしておく
		return AISet_AfterSchool_GotoHome.GetNextMove();
	}
	
	//クラスの種類により生徒を取得する
	public GameObject []GetStudentsObj(int grade,int room)
	{
		// Grades 1 to 3 and rooms 1 and 2 select one of the six arrays; any other pair returns
		// null.
		if(grade==1
			&&
		room==1){
				return Students1_1;
		}
		if(grade==1
			&&
		room==2){
				return Students1_2;
		}
		
		if(grade==2
			&&
		room==1){
				return Students2_1;
		}
		if(grade==2
			&&
		room==2){
			return Students2_2;
		}
		
		if(grade==3
			&&
		room==1){
			return Students3_1;
		}

		if(grade==3
			&&
		room==2){
				return Students3_2;
		}
		
		return null;
	}
	

	//起床するオブジェクトを追加する
	//登校時刻を登録しておく
	public void AddWakeUpObj(CharacterAI gAI)
	{
		//登校して無いAIはWakeupを追加しない
		if(gAI.gameObject.GetComponent<
			Opsive.ThirdPersonController.CharacterRespawner>() == null){
			// Only characters with a CharacterRespawner are queued; others are ignored.
			return;
		}

		Debug.Log("AddWakeUpObj gAI.gameObject.name="+gAI.gameObject.name);

		// If the game clock has not yet reached WakeupTime, the character wakes today; otherwise
		// it waits for the next day. A character put to sleep after its wake-up time therefore
		// reappears the following day.
		if(SystemManager.Instance.GameTime < gAI.WakeupTime){
			gAI.WakeupDay =
				SystemManager.Instance.day;
		}
		else{
			gAI.WakeupDay =
				SystemManager.Instance.day+1;
		}
		// List.Add does not check for duplicates, so the same AI added twice is queued twice.
		WakeUp.Add(gAI);
	}
	/// <summary>
	/// Entries stay in this list until Update wakes them; it is serialized, so the queue is visible
	/// in the Inspector.
	/// </summary>
	[SerializeField] List<CharacterAI> WakeUp = new List<CharacterAI>();

	//起床する間隔時間
	float WakeupLoopWait = 0;

	/// <summary>
	/// Update works through WakeUp round-robin. It examines one entry per call and then waits 0.1 s
	/// of accumulated Time.deltaTime before the next. A due entry is revived or moved back to
	/// WakeupPos, has its abilities and chat reset, its AI restarted, and is removed from the list.
	/// </summary>
	void Update()
	{
		if(WakeUp==null || WakeUp.Count==0){//誰もまだ寝てない
			return;
		}
		
		//起床する間隔待ち
		if(WakeupLoopWait > 0.0f){
			// WakeupLoopWait counts down by frame time, and an entry is examined only on the frame
			// it reaches zero.
			WakeupLoopWait -=  Time.deltaTime;
			if(WakeupLoopWait <= 0.0f){
				WakeupLoopWait = 0.0f;
			}
			else{
				return;
			}
		}
		
		// An entry is due once its stored day has arrived and the game clock is past WakeupTime.
		// Entries that are not due are passed over and looked at again when count wraps to 0.
		if(WakeUp[count].WakeupDay <= SystemManager.Instance.day
			&&	WakeUp[count].WakeupTime < SystemManager.Instance.GameTime){
			
			if(WakeUp[count]==null){//消滅している
				WakeUp.Remove(WakeUp[count]);
				
				// After a removal the following entry slides into slot count, and incrementing
				// passes over it until the next round.
				++count;
				
				if(count >= WakeUp.Count){
					count = 0;
				}
				return;
			}
			
			Debug.Log("StudentManager WakeUp["+count+"].name="
			+WakeUp[count].name
			+" WakeupDay"+WakeUp[count].WakeupDay
			+" WakeupTime"+WakeUp[count].WakeupTime
			+" day="+SystemManager.Instance.day
			+" time="+SystemManager.Instance.GameTime);
			
			CharacterAI ai = WakeUp[count].GetComponent<CharacterAI>();
			CharacterAI_Time ai_time = WakeUp[count].GetComponent<CharacterAI_Time>();
			

			//リスポーン
			Opsive.ThirdPersonController.Health character_health = WakeUp[count].GetComponent<Opsive.ThirdPersonController.Health>();
			
			// A dead character is respawned at WakeupPos with zero rotation, and its AI,
			// controller, mesh and root are switched back on before the object is activated.
			if(character_health.IsAlive()==false){//死亡している
				WakeUp[count].GetComponent<Opsive.ThirdPersonController.CharacterRespawner>().SpawnLocal(
				WakeUp[count].WakeupPos,Quaternion.Euler(0,0,0));
				
				
				//セットした行動AIにする
				ai.enabled = true;
				//死亡して起き上がるまでにDissが押されると
				//mesh関係が動作しなくなってしまい
				//キャラクタープレイヤーが動作しなくなって攻撃もできなくなる
				//また移動もできなくなってしまう
				//それを回避するための処理
				WakeUp[count].GetComponent<Opsive.ThirdPersonController.RigidbodyCharacterController>().enabled = true;
				ai.Mesh.SetActive(true);

				// updateWhenOffscreen is on only while the object is activated and is switched off
				// again on the next line.
				ai.Mesh.GetComponentInChildren<SkinnedMeshRenderer>().updateWhenOffscreen = true;

				ai.Root.SetActive(true);
		
				WakeUp[count].gameObject.SetActive(true);
				ai.Mesh.GetComponentInChildren<SkinnedMeshRenderer>().updateWhenOffscreen = false;

				// RagdollGenerater is optional; its root position is reset only when the component
				// exists.
				RagdollGenerater rg = WakeUp[count].GetComponent<RagdollGenerater>();
				if(rg!=null){
					rg.ResetRootPosition();
				}
			}
			else{//生きている
				// A living character is placed by localPosition, so WakeupPos is in the parent's
				// space.
				WakeUp[count].gameObject.transform.localPosition = 
				WakeUp[count].WakeupPos;
				
				WakeUp[count].gameObject.SetActive(true);
			}
			
			//アビリティ使っている場合は
			//もうアビリティを使っていないようにする
			WakeUp[count].GetComponent<Opsive.ThirdPersonController.RigidbodyCharacterController>().TryStopAllAbilities();
			
			//生徒心の声をリセットする
			WakeUp[count].GetComponent<ChatEvent>().Reset();

			//クラスのある生徒は登校からはじめる
			int class_id = GetClassroomFromID(WakeUp[count].GetComponent<CharacterStatus>().ID);
			// class_id comes from the ID here, while ReStartAI_School picks its set from
			// CharacterStatus.ClassRoom.
			if(class_id != -1){
				ai.Reset();
				ai_time.Reset();
				ReStartAI_School(WakeUp[count].gameObject);
			}
			else{
				//AIをリセットして使わないようにはしておく
				ai.Reset();
				// Only this branch allows a missing CharacterAI_Time; the class branch calls Reset
				// on it directly.
				if(ai_time != null){
					ai_time.Reset();
				}
			}
			
			//寝てない生徒から削除
			WakeUp.Remove(WakeUp[count]);
		}
		
		// count moves on whether or not the entry was due, which makes the queue a round-robin
		// rather than first-in first-out.
		++count;
		
		if(count >= WakeUp.Count){
			count = 0;
		}
		
		// The 0.1 s pause limits wake-ups to about ten per second.
		WakeupLoopWait = 0.1f;
	}

	
	//IDからクラスの部屋の場所を取得する
	public int GetClassroomFromID(int IDnum)
	{
		// IDs fall in blocks of 16: 1 to 16 is 1-1 and 81 to 96 is 3-2. For example, ID 40 lies in
		// 33 to 48 and gives Nikyuuichi. An ID below 1 or above 96 returns -1.
		int Classroom = -1;
		
		//Erorr
		if(1 > IDnum) return Classroom;
		
		if(IDnum < 17){
			Classroom = (int)SystemManager.ClassRoom.Ikyuuichi;
		}
		else if(17 <= IDnum && IDnum < 33){
			Classroom = (int)SystemManager.ClassRoom.Ikyuuni;
		}
		else if(33 <= IDnum && IDnum < 49){
			Classroom = (int)SystemManager.ClassRoom.Nikyuuichi;
		}
		else if(49 <= IDnum && IDnum < 65 ){
			Classroom = (int)SystemManager.ClassRoom.Nikyuuni;
		}
		else if(65 <= IDnum && IDnum < 81 ){
			Classroom = (int)SystemManager.ClassRoom.Sankyuuichi;
		}
		else if(81 <= IDnum && IDnum < 97 ){
			Classroom = (int)SystemManager.ClassRoom.Sankyuuni;
		}

		return Classroom;
	}

	//クラス名を表示するための処理
	public string GetClassroomStringFromClassNum(int ClassNum)
	{
 		// These are display labels; any class value not listed returns string.Empty.
 		if(ClassNum == (int)SystemManager.ClassRoom.Ikyuuichi){
			return "1-1";
		}
		if( ClassNum == (int)SystemManager.ClassRoom.Ikyuuni){
			return "1-2";
		}
		if( ClassNum == (int)SystemManager.ClassRoom.Nikyuuichi){
			return "2-1";
		}
		if( ClassNum == (int)SystemManager.ClassRoom.Nikyuuni){
			return "2-2";
		}
		if( ClassNum == (int)SystemManager.ClassRoom.Sankyuuichi){
			return "3-1";
		}
		if( ClassNum == (int)SystemManager.ClassRoom.Sankyuuni){
			return "3-2";
		}

		return string.Empty;
	}
	
	//眠った生徒をAI制御を再開させる
	//IDから取得していたが以下のデータを使った取得方法にする
	public void ReStartAI_School(GameObject obj)
	{
		CharacterAI_Set aiset;
		// Any ClassRoom value that matches none of the first five cases, including -1, uses the
		// 3-2 set.
		int classid = obj.GetComponent<CharacterStatus>().ClassRoom;
		if(classid == (int)SystemManager.ClassRoom.Ikyuuichi){
			aiset = AISet1_1[SystemManager.Instance.week];

		}
		else if(classid == (int)SystemManager.ClassRoom.Ikyuuni){
			aiset = AISet1_2[SystemManager.Instance.week];

		}
		else if(classid == (int)SystemManager.ClassRoom.Nikyuuichi){
			aiset = AISet2_1[SystemManager.Instance.week];

		}
		else if(classid == (int)SystemManager.ClassRoom.Nikyuuni){
			aiset = AISet2_2[SystemManager.Instance.week];

		}
		else if(classid == (int)SystemManager.ClassRoom.Sankyuuichi){
			aiset = AISet3_1[SystemManager.Instance.week];

		}
		else{
			aiset = AISet3_2[SystemManager.Instance.week];

		}

		CharacterAI_Time ai = obj.GetComponent<CharacterAI_Time>();
		GotoSchoolAIset gotoai = obj.GetComponent<GotoSchoolAIset>();
		// This uses the same go-to-school and "Yuenchi" rule as SetAICor.
		if(gotoai != null && gotoai.GotoSchoolAI != null
			&& aiset.name.IndexOf("Yuenchi") == -1){
			
			ai.SetNextMove(gotoai.GotoSchoolAI.GetNextMove());
			
			//いま処理をしているクラスにより
			//登校を開始する時刻を決める
			CharacterAI_Time.Times timenow = new CharacterAI_Time.Times(
				7,20,0);
			
			
			// Later classes start earlier. 3-2 starts at 6,0,0, then each class in turn 10 minutes
			// later up to 1-2 at 6,40,0. 1-1, and any other value, keeps the default 7,20,0.
			if(classid ==
				(int)SystemManager.ClassRoom.Sankyuuni){
				
				timenow = new CharacterAI_Time.Times(
					6,0,0);
			}
			else if(classid ==
				(int)SystemManager.ClassRoom.Sankyuuichi){
				
				timenow = new CharacterAI_Time.Times(
					6,10,0);
			}
			else if(classid ==
				(int)SystemManager.ClassRoom.Nikyuuni){
				
				timenow = new CharacterAI_Time.Times(
					6,20,0);
			}
			else if(classid ==
				(int)SystemManager.ClassRoom.Nikyuuichi){
				
				timenow = new CharacterAI_Time.Times(
					6,30,0);
			}
			else if(classid ==
				(int)SystemManager.ClassRoom.Ikyuuni){
				
				timenow = new CharacterAI_Time.Times(
					6,40,0);
			}
			
			// Unlike SetAICor, which uses the go-to-school begin time and the class set's end
			// time, this joins the sequences at the class set's begin time for entry 0.
			ai.SetTimeNextMove(ai.GetNextMoveCnt()-1,
				timenow,
				//教室の開始時刻取得
				aiset.GetBeginTime(0));
			
			ai.SetAddNextMove(aiset.GetNextMove());
		}
		else{
			ai.SetNextMove(aiset.GetNextMove());
		}
		
		// The student is activated without checking the Outc tables, so a student hidden by the
		// current level is shown again here.
		obj.SetActive(true);
		
		//最初のエリアＡＩをスタートする
		ai.Next(true);
	}


	//生徒の数を減らす
	public void StudentsMinus()
	{
		//最大人数から生徒の数を減らす
		NumberOfStudents = NumberOfStudents+1;
		// Each call moves one level toward VeryLittle and stops there; a call at VeryLittle leaves
		// the level unchanged.
		if((int)NumberOfStudents > (int)HowMany.VeryLittle){
			NumberOfStudents = HowMany.VeryLittle;
		}
		
		int cnt = SetNumberOfStudents(NumberOfStudents);
		//生徒人数を表示
		textNumberOfStudents.text = "("+cnt+")";
	}
	//生徒の数を増やしていく
	public void StudentsPlus()
	{
		//5段階の生徒の数を増やしていく
		NumberOfStudents = NumberOfStudents-1;
		// Each call moves one level toward Max and stops there.
		if((int)NumberOfStudents < (int)HowMany.Max){
			NumberOfStudents = HowMany.Max;
		}

		int cnt =0;
		string plus="";

		cnt = SetNumberOfStudents(NumberOfStudents);
		//最大人数まで生徒の数を増やした場合はMaxのテキストを足す
		if((int)NumberOfStudents == (int)HowMany.Max){
			// The "Max" prefix appears only at level 0, giving text such as "Max(75)".
			plus = "Max"+plus;
		}
		//生徒人数を表示
		textNumberOfStudents.text = plus+"("+cnt+")";
	}

	//生徒を表示する
	bool ShouldVisibleStudent(int i,int classid,HowMany howmany)
	{
		// At most one class block matches. An unknown classid falls through to true, and a null
		// slot in the matched class returns false.
		if(classid == (int)SystemManager.ClassRoom.Ikyuuichi){
			//学校に一人もいなかったら終わる
			if(Students1_1[i]==null){
				return false;
			}


			// Rows 0 to howmany are searched, so a higher level hides every index listed at lower
			// levels too.
			for(int j=0;j <=(int)howmany;++j){
				for(int k=0;k<Outc1_1.GetLength(1);++k){
					if(i==Outc1_1[j,k]){//非表示にする
						return false;
					}
				}
			}
		}
		
		if(classid == (int)SystemManager.ClassRoom.Ikyuuni){
			if(Students1_2[i]==null){
				return false;
			}


			for(int j=0;j <=(int)howmany;++j){
				for(int k=0;k<Outc1_2.GetLength(1);++k){
					if(i==Outc1_2[j,k]){//非表示にする
						return false;
					}
				}
			}
		}
		
		if(classid == (int)SystemManager.ClassRoom.Nikyuuichi ){
			//学校に一人もいなかったら終わる
			if(Students2_1[i]==null){
				return false;
			}

			for(int j=0;j <=(int)howmany;++j){
				for(int k=0;k<Outc2_1.GetLength(1);++k){
					if(i==Outc2_1[j,k]){//非表示にする
						return false;
					}
				}
			}
		}
		
		if(classid == (int)SystemManager.ClassRoom.Nikyuuni ){
			//学校に一人もいなかったら終わる
			if(Students2_2[i]==null){
				return false;
			}

			for(int j=0;j <=(int)howmany;++j){
				for(int k=0;k<Outc2_2.GetLength(1);++k){
					if(i==Outc2_2[j,k]){//非表示にする
						return false;
					}
				}
			}
		}
		
		if(classid == (int)SystemManager.ClassRoom.Sankyuuichi){
			//学校に一人もいなかったら終わる
			if(Students3_1[i]==null){
				return false;
			}

			for(int j=0;j <=(int)howmany;++j){
				for(int k=0;k<Outc3_1.GetLength(1);++k){
					if(i==Outc3_1[j,k]){//非表示にする
						return false;
					}
				}
			}
		}
		
		if(classid == (int)SystemManager.ClassRoom.Sankyuuni){
			if(Students3_2[i]==null){
				return false;
			}

			for(int j=0;j <=(int)howmany;++j){
				for(int k=0;k<Outc3_2.GetLength(1);++k){
					if(i==Outc3_2[j,k]){//非表示にする
						return false;
					}
				}
			}
		}

		return true;
	}
	//生徒数を表示する
	public void RefreshNumberOfStudents()
	{ 
		string plus="";
		int cnt =0;
		
		// Passing false for Run makes SetNumberOfStudents only count students, without activating
		// or deactivating any.
		cnt = SetNumberOfStudents(NumberOfStudents,false);
		//最大人数まで生徒の数を増やした場合はMaxのテキストを足す
		if((int)NumberOfStudents == (int)HowMany.Max){
			plus = "Max"+plus;
		}
		//生徒人数を表示
		textNumberOfStudents.text = plus+"("+cnt+")";
	}
	//学校の生徒数を変更して現在の学校の生徒数を返す
	int SetNumberOfStudents(
		HowMany howMany=HowMany.Max,
		bool Run=true)
	{
		// The level is applied to all six classes in turn, skipping null slots. The return value
		// counts students the tables leave visible, including any that stay inactive because
		// isSleepDiss kept them asleep. For example, 16 filled slots in 1-1 at Max give 15.
		int cnt=0;
		bool visible = true;


		for(int i=0;i < Students1_1.GetLength(0);++i){
			if(Students1_1[i]==null){
				continue;
			}

			visible = true;
			
			// The break leaves the column loop, and the check below leaves the row loop once the
			// index is found.
			for(int j=0;j <= (int)howMany;++j){
				for(int k=0;k<Outc1_1.GetLength(1);++k){
					if(i==Outc1_1[j,k]){//非表示にする
						visible = false;
						break;
					}
				}
				if(visible == false){
					break;
				}
			}
			
			// The log covers only the first two students of 1-1.
			if(i < 2)
			{
				Debug.Log("SetNumberOfStudents 1_1 "+i
				+" bl="+visible);
			}

			// An object is touched only when its active state differs from the target and Run is
			// true. Hiding always happens, but showing is held back for a student whose
			// CharacterAI reports isSleepDiss, leaving that student to the wake-up queue.
			if(Run && Students1_1[i].activeSelf!=visible){
				if(visible==false){
					Students1_1[i].SetActive(visible);
				}
				//sleepDissで眠っている生徒は
				//ここではアクティブにしない
				else if(Students1_1[i].GetComponent<CharacterAI>().isSleepDiss == false){
					Students1_1[i].SetActive(visible);
				}
			}


			// The count follows the tables, not the object's actual active state.
			if(visible){
				++cnt;
			}
		}
		
		for(int i=0;i < Students1_2.GetLength(0);++i){
			if(Students1_2[i]==null){
				continue;
			}

			visible = true;
			
			for(int j=0;j <= (int)howMany;++j){
				for(int k=0;k<Outc1_2.GetLength(1);++k){
					if(i==Outc1_2[j,k]){//非表示にする
						visible = false;
						break;
					}
				}
				if(visible == false){
					break;
				}
			}

			if(Run && Students1_2[i].activeSelf!=visible){
				if(visible==false){
					Students1_2[i].SetActive(visible);
				}
				//sleepDissで眠っている生徒は
				//ここではアクティブにしない
				else if(Students1_2[i].GetComponent<CharacterAI>().isSleepDiss == false){
					Students1_2[i].SetActive(visible);
				}
			}


			if(visible){
				++ cnt;
			}
		}

		for(int i=0;i < Students2_1.GetLength(0);++i){
			if(Students2_1[i]==null){
				continue;
			}

			visible = true;
			
			for(int j=0;j <= (int)howMany;++j){
				for(int k=0;k<Outc2_1.GetLength(1);++k){
					if(i==Outc2_1[j,k]){//非表示にする
						visible = false;
						break;
					}
				}
				if(visible == false){
					break;
				}
			}
			
			if(Run && Students2_1[i].activeSelf!=visible){
				if(visible==false){
					Students2_1[i].SetActive(visible);
				}
				//sleepDissで眠っている生徒は
				//ここではアクティブにしない
				else if(Students2_1[i].GetComponent<CharacterAI>().isSleepDiss == false){
					Students2_1[i].SetActive(visible);
				}
			}
			

			if(visible){
				++cnt;
			}
		}

		for(int i=0;i < Students2_2.GetLength(0);++i){
			if(Students2_2[i]==null){
				continue;
			}

			visible = true;
			
			for(int j=0;j <= (int)howMany;++j){
				for(int k=0;k<Outc2_2.GetLength(1);++k){
					if(i==Outc2_2[j,k]){//非表示にする
						visible = false;
						break;
					}
				}
				if(visible == false){
					break;
				}
			}
			
			if(Run && Students2_2[i].activeSelf!=visible){
				if(visible==false){
					Students2_2[i].SetActive(visible);
				}
				//sleepDissで眠っている生徒は
				//ここではアクティブにしない
				else if(Students2_2[i].GetComponent<CharacterAI>().isSleepDiss == false){
					Students2_2[i].SetActive(visible);
				}
			}
			
			if(visible){
				++cnt;
			}
		}

		for(int i=0;i < Students3_1.GetLength(0);++i){
			if(Students3_1[i]==null){
				continue;
			}

			visible = true;
			
			for(int j=0;j <= (int)howMany;++j){
				for(int k=0;k<Outc3_1.GetLength(1);++k){
					if(i==Outc3_1[j,k]){//非表示にする
						visible = false;
						break;
					}
				}
				if(visible == false){
					break;
				}
			}

			if(Run && Students3_1[i].activeSelf!=visible){
				if(visible==false){
					Students3_1[i].SetActive(visible);
				}
				//sleepDissで眠っている生徒は
				//ここではアクティブにしない
				else if(Students3_1[i].GetComponent<CharacterAI>().isSleepDiss == false){
					Students3_1[i].SetActive(visible);
				}
			}

			// This adds one per visible student, the same as the other classes.
			cnt+= visible==true?1:0;
		}

		for(int i=0;i < Students3_2.GetLength(0);++i){
			if(Students3_2[i]==null){
				continue;
			}

			visible = true;
			
			for(int j=0;j <= (int)howMany;++j){
				for(int k=0;k<Outc3_2.GetLength(1);++k){
					if(i==Outc3_2[j,k]){//非表示にする
						visible = false;
						break;
					}
				}
				if(visible == false){
					break;
				}
			}
			
			if(Run && Students3_2[i].activeSelf!=visible){
				if(visible==false){
					Students3_2[i].SetActive(visible);
				}
				//sleepDissで眠っている生徒は
				//ここではアクティブにしない
				else if(Students3_2[i].GetComponent<CharacterAI>().isSleepDiss == false){
					Students3_2[i].SetActive(visible);
				}
			}


			if(visible){
				++cnt;
			}
		}

		return cnt;
	}

	//生徒数を返す
	public int HowManyStudent()
	{
		// This counts objects that are actually active, unlike SetNumberOfStudents, which counts
		// by the tables. No null slots are skipped here, so every slot in all six arrays must hold
		// an object.
		int cnt=0;
		
		for(int i=0;i < Students1_1.GetLength(0);++i){
			if(Students1_1[i].activeSelf){
				++ cnt;
			}
		}
		
		for(int i=0;i < Students1_2.GetLength(0);++i){
			if(Students1_2[i].activeSelf){
				++ cnt;
			}
		}

		for(int i=0;i < Students2_1.GetLength(0);++i){
			if(Students2_1[i].activeSelf){
				++ cnt;
			}
		}

		for(int i=0;i < Students2_2.GetLength(0);++i){
			if(Students2_2[i].activeSelf){
				++ cnt;
			}
		}

		for(int i=0;i < Students3_1.GetLength(0);++i){
			if(Students3_1[i].activeSelf){
				++ cnt;
			}
		}

		for(int i=0;i < Students3_2.GetLength(0);++i){
			if(Students3_2[i].activeSelf){
				++ cnt;
			}
		}

		// The text is written without the "Max" prefix, whatever the current level.
		textNumberOfStudents.text = "("+cnt+")";
		return cnt;
	}
}
