/*
 * Floats a name, chat bubble and health slider over a character's bone, with an on-screen subtitle
 * as the fallback. ShowUI must run first to set the target bone, range and vertical offset.
 * FixedUpdate then counts ChatVisibleTime down and each step chooses to position the bubble, hide
 * it while time remains, or clear the name once time runs out. A cleared name makes FixedUpdate
 * return early until a name is set again.
 */
namespace Opsive.ThirdPersonController.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Monitors the Health component, updates the slider and positions the chat bubble.
    /// </summary>
    [DisallowMultipleComponent]
    public partial class ChatHP_UI : MonoBehaviour
    {
        public bool ActiveOnStart;
        [SerializeField] private Canvas canvas = null;                  // Reference to the main canvas.
        [SerializeField] private HumanBodyBones targetBone = HumanBodyBones.Head;
        [SerializeField] [Tooltip("Should the health be monitored? If false the shield will be monitored")] protected bool m_MonitorHealth = true;

        public Text NameText;
        public Text ChatText;

        private RectTransform canvasRectTfm;            // Used for position calculations.
        private RectTransform myRectTfm;                    // Reference to the rect transform.
        private float distance;

        public Health m_Health;                             // Reference to the character's health.
        private Slider m_Slider;                            // Reference to the UI Slider.
        [SerializeField] private IsRendered body_isRender;
        private bool _isVisible;                            // Should the UI be visible?
        private bool JimakuON;
        private Transform TargetPosition;                // Reference to the character's target position.
        public float ChatVisibleTimeMax=15f;
        public float ChatVisibleTime;


        /// <summary>
        /// Initialize the default values.
        /// </summary>
        private void Awake()
        {
            // Unity runs Start only once the object is active, so with ActiveOnStart off, setup
            // waits for the first activation.
            gameObject.SetActive(ActiveOnStart);
        }
        // Initialize the UI values.
        private void Start()
        {

            // Remembers the subtitle's on-screen spot so it can return there after being moved
            // away.
            JimakuPosition = Jimaku.transform.position;

            canvasRectTfm = canvas.GetComponent<RectTransform>();
            myRectTfm = GetComponent<RectTransform>();
            m_Slider = GetComponent<Slider>();
            NameText= gameObject.transform.Find("Name").gameObject.GetComponent<Text>();
            if (NameText == null) Debug.Log("NameText Null");
            ChatText = gameObject.transform.Find("Fukidashi/ChatText").gameObject.GetComponent<Text>();
            if (m_Character != null)
            {
                m_Health = m_Character.GetComponent<Health>();
            }
        }

        /// <summary>
        /// Updates the UI based on the monitored component values.
        /// </summary>
        public void FixedUpdate()
        {
            if (TargetPosition == null || m_Character == null || NameText.text.Length <= 0)
            {
                return;
            }

            // Inside FixedUpdate, Time.deltaTime is the fixed step, so this counts down in
            // seconds.
            if (ChatVisibleTime > 0) ChatVisibleTime -= 1f* Time.deltaTime;

            var characterPos= TargetPosition.position;
            var playerpos = SystemManager.Instance.m_Character.transform.position;
            float dis = Vector3.Distance(characterPos, playerpos);
            // Out of range, or with the body not rendered, the bubble hides. A subtitle shows
            // instead only within 4 units and while more than a tenth of ChatVisibleTimeMax
            // remains: with range 2, distance 3, 5 seconds left and max 15, the subtitle is on.
            if (dis > distance || (body_isRender!=null && body_isRender._isRendered==false))
            {
                _isVisible = false;
                //遠くの会話は字幕
                if (dis < 4f && ChatVisibleTime> ChatVisibleTimeMax/10)
                {
                    JimakuON = true;
                }
                else
                {
                    JimakuON = false;
                }
            }
            else
            {
                JimakuON = false;
                _isVisible = true;
            }

            //字幕表示・非表示
            if (JimakuON)
            {
                // The subtitle copies the bubble's text; when off, it is parked at y = -500.
                Jimaku.GetComponent<Text>().text = ChatText.text;
                Jimaku.transform.position = JimakuPosition;
            } else Jimaku.transform.position = new Vector3(0,-500,0);
          
            

            if (_isVisible&& ChatVisibleTime>0)
            {
                // The slider follows health only when a Health component was found.
                if (m_Health != null)
                {
                    m_Slider.value = m_Health.CurrentHealth;
                }

                // Update the UI position based on the target position.
                switch (canvas.renderMode)
                {
                    // Overlay mode places the bubble at the target's screen point plus offset, and
                    // camera mode converts that point into canvas-local coordinates. World space
                    // only turns the bubble toward the camera.
                    case RenderMode.ScreenSpaceOverlay:
                        myRectTfm.position = RectTransformUtility.WorldToScreenPoint(Camera.main, TargetPosition.position + offset);
                        break;
                    case RenderMode.ScreenSpaceCamera:
                        Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, TargetPosition.position + offset);
                        Vector2 anchoredPos;
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRectTfm, screenPoint, Camera.main, out anchoredPos);
                        myRectTfm.localPosition = anchoredPos;
                        break;
                    case RenderMode.WorldSpace:
                        myRectTfm.LookAt(Camera.main.transform);
                        break;
                }
            }else //非表示
            if (ChatVisibleTime > 0 )
            {
                HideUI(); //見えなくする
            }
            else
            {
                DestroyUI();  //破壊
            }
        }

        /// <summary>
        /// Moves the bubble far off screen but keeps the name, so updates continue; DestroyUI also
        /// empties the name, which stops FixedUpdate.
        /// </summary>
        public void HideUI()
        {
            myRectTfm.position = new Vector3(-6000f, -2000f,0f);
        }

        public void DestroyUI()
        {
            NameText.text = string.Empty;
            myRectTfm.position = new Vector3(-6000f, -2000f, 0f);
        }
        public void ShowUI(bool show,float offy, float dis = 4f)
        {
            distance = dis;
            gameObject.SetActive(show);

            body_isRender = m_Character.GetComponentInChildren<IsRendered>();
            TargetPosition = m_Character.GetComponent<Animator>().GetBoneTransform(targetBone);
            // Without that bone, the character's root transform becomes the target.
            if (TargetPosition == null) { TargetPosition = m_Character.transform; }
            offset.y = offy;
            m_Health = m_Character.GetComponent<Health>();
        }
    }
}
