/*
 * Keeps a pool of 151 dummy objects, made from Dummy in Start and tied to a mob object by slot
 * index through Add. Update then calls PositionUpdate on one slot per frame, in turn.
 */
using UnityEngine;

public partial class CharacterPointManager : MonoBehaviour
{
    [Multiline]
    public string Setumei;
    public static CharacterPointManager Instance;

    [SerializeField] int DummyCnt;
    IsRenderedDummy[] m_IsRenderedDummy;
    int UpdateCnt;
    /// <summary>
    /// DummyCnt starts at -1, which tells Update that Add has never succeeded.
    /// </summary>
    public CharacterPointManager() : base()
    {
        DummyObj = new GameObject[151];
        m_IsRenderedDummy = new IsRenderedDummy[151];
        DummyCnt = -1;
    }
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        Quaternion quaternion = Quaternion.identity;
        for (int i = 0; i < DummyObj.GetLength(0); i++)
        {
            // Each clone is created at y = -1, and its IsRenderedDummy is cached for Update before
            // the clone is hidden.
            DummyObj[i] = Instantiate(Dummy, new Vector3(0, -1, 0), quaternion);
            m_IsRenderedDummy[i] = DummyObj[i].GetComponent<IsRenderedDummy>();
            DummyObj[i].SetActive(false);
        }
        Dummy.SetActive(false);
    }
    /// <summary>
    /// A null mobObj with gid &gt;= 0 clears that slot and hides it. A gid of -1 or beyond the pool
    /// returns null. A reused gid simply takes the slot over, and DummyCnt keeps the last gid
    /// added.
    /// </summary>
    public GameObject Add(GameObject mobObj, int gid)
    {
        if (mobObj == null)
        {
            if (gid >= 0)
            {
                DummyObj[gid].GetComponent<IsRenderedDummy>().MobObj = null;
                DummyObj[gid].SetActive(false);
            }
            return null;
        }
        if (gid == -1 || gid >= DummyObj.GetLength(0)) return null;
        DummyCnt = gid;
        Debug.Log("Dummy" + DummyCnt + " Add mobObj name" + mobObj.name);
        DummyObj[DummyCnt].GetComponent<IsRenderedDummy>().MobObj = mobObj;
        DummyObj[DummyCnt].transform.position = mobObj.transform.position;
        DummyObj[DummyCnt].SetActive(true);
        if (mobObj.name == "MobManIsya")
        {
            Debug.Log(mobObj.name + " transform.pos=" + mobObj.transform.position);
        }
        
        return DummyObj[DummyCnt];
    }
    // Update is called once per frame
    void Update()
    {
        // After the first Add, each slot is visited once every 151 frames, and inactive slots are
        // skipped.
        if (DummyCnt == -1) return;
        if (DummyObj[UpdateCnt].activeSelf)
        {
            m_IsRenderedDummy[UpdateCnt].PositionUpdate();
        }
        UpdateCnt++;
        if (UpdateCnt >= DummyObj.GetLength(0))
        {
            UpdateCnt = 0;
        }
    }
}
