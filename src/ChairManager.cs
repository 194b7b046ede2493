/*
 * Maps a character ID and a room to that character's seat. IDs fall into blocks of 16: 1–16,
 * 17–32, up to 81–96. GetID turns an ID into its zero-based position inside its block, and that
 * position indexes the per-room chair arrays. Classroom seats use GetIDClassroomChair instead,
 * which shifts each later block up by 4 more per block.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
 
public class ChairManager : MonoBehaviour
{

	public SitObject[] ClassroomChair;
	public SitObject[] OngakuChair;
	public SitObject[] RikaChair;
	public SitObject[] KateikaChair;
	public SitObject[] TosyoChair;
	public SitObject[] BijutsuChair;
	public SitObject[] PCChair;
	public SitObject[] SeitokaiChair;

    public static ChairManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Any room without a branch here returns null, and an index past the chosen array's length
    /// throws.
    /// </summary>
    public SitObject IDCheck(int IDnum,CharacterAI.Room room)
    {
        int ChairIDnum=GetID(IDnum);

        if (room == CharacterAI.Room.Ongaku) return OngakuChair[ChairIDnum];
        if (room == CharacterAI.Room.Bijutsu) return BijutsuChair[ChairIDnum];
        if (room == CharacterAI.Room.Rika) return RikaChair[ChairIDnum];
        if (room == CharacterAI.Room.Kateika) return KateikaChair[ChairIDnum];
        if (room == CharacterAI.Room.Tosyo) return TosyoChair[ChairIDnum];
        if (room == CharacterAI.Room.PC) return PCChair[ChairIDnum];
        if (room == CharacterAI.Room.Classroom)
        {
            Debug.Log("ClassroomChair.GetLength(0) "+ClassroomChair.GetLength(0)+" IDnum="+IDnum+" GetIDClassroomChair(IDnum) "+GetIDClassroomChair(IDnum));
            return ClassroomChair[GetIDClassroomChair(IDnum)];
        }

        return null;
    }

    public int GetIDClassroomChair(int IDnum)//+ A block
    {
        // ID 20 in block B becomes 24, and ID 81 becomes 101. IDs 1–16 and IDs outside 17–96 are
        // returned unchanged, so the classroom array must be long enough for the shifted values.
        if (IDnum >= 17 && IDnum < 33) IDnum += 4;          // B
        else if (IDnum >= 33 && IDnum < 49) IDnum += 8;     // C
        else if (IDnum >= 49 && IDnum < 65) IDnum += 12;    // D
        else if (IDnum >= 65 && IDnum < 81) IDnum += 16;    // E
        else if (IDnum >= 81 && IDnum < 97) IDnum += 20;    // F

        return IDnum;
    }

    public int GetID(int IDnum)
    {
        // ID 1 gives 0, ID 20 gives 3 and ID 96 gives 15. IDs below 1 or above 96 pass through
        // unchanged.
        if (IDnum >= 1 && IDnum < 17) IDnum -= 1;   // A
        else if (IDnum >= 17 && IDnum < 33) IDnum -= 17;    // B
        else if (IDnum >= 33 && IDnum < 49) IDnum -= 33;    // C
        else if (IDnum >= 49 && IDnum < 65) IDnum -= 49;    // D
        else if (IDnum >= 65 && IDnum < 81) IDnum -= 65;    // E
        else if (IDnum >= 81 && IDnum < 97) IDnum -= 81;    // F

        return IDnum;
    }
}
