/*
 * Animates jet-flame objects with one DOTween sequence that each call kills and rebuilds.
 * AnimeStart shows the flames and enters the weak loop, AnimeStrongLoop enlarges them, and
 * AnimeStop drifts them upward before JetFireDissapear hides them and asks the linked
 * JetPackOpenClose to close. A Jet1 jet animates either its own transform or the jetL/jetR pair
 * when jetL is set; a Foot jet always animates the pair, so it needs both assigned. The state
 * field records which phase is running, so the weak loop can tell a fresh start from a step down.
 */
namespace JetPackFireN
{
    using UnityEngine;
    using DG.Tweening;

    public partial class JetPackFire : MonoBehaviour
    {
        public JetPackOpenClose m_JetPack;

        //SE
        AudioSource[] audioSources;

        //0 OFF , １ ON , 2 Weak , 3 Strong
        public int state;
        /// <summary>
        /// State codes are compared numerically, so Weak and Strong both count as already burning.
        /// </summary>
        public const int state_OFF = 0;
        public const int state_ON = 1;
        public const int state_Weak = 2;
        public const int state_Strong = 3;

        //ジェットの種類
        public enum JetType
        {
            Jet1,
            Foot,
        }

        public JetType jetType;

        /// <summary>
        /// True when a left/right pair is assigned; fixed once in Awake.
        /// </summary>
        private bool BothJetAnime;


        //Sequence
        private Sequence seq;


        private void Awake()
        {
            seq = DOTween.Sequence();

            // Cached rest position; tweens snap back to it because the punch loops leave the
            // transform offset.
            m_JetFirePosition = transform.localPosition;


            state = state_OFF;

            // Only jetL is checked, so jetR must be set whenever jetL is.
            if (jetL != null)
            {
                BothJetAnime = true;
                jetLpos = jetL.transform.localPosition;
                jetRpos = jetR.transform.localPosition;
            }


        }

        private void Start()
        {
            // Starts hidden; AnimeStart is what shows it.
            gameObject.SetActive(false);

        }

        public void AnimeStart()
        {
            //表示
            gameObject.SetActive(true);

            if (BothJetAnime)
            {
                jetL.SetActive(true);
                jetR.SetActive(true);
            }

            AnimeWeekLoop();

            //SEMgamager
            SoundManager.Instance.PlaySe("fireburst1");
        }

        public void AnimeWeekLoop()
        {
            // Kill(false) stops the running tweens where they are instead of jumping them to their
            // end values.
            seq.Kill(false);
            // OFF or ON means a fresh start: snap to the rest position, scale toward the weak size
            // and add endless punch shakes. From Weak or Strong, only the scale is eased back and
            // the position is left as is.
            if (state < state_Weak)
            {
                if (jetType == JetType.Jet1)
                {
                    if (BothJetAnime)
                    {
                        // A zero-duration DOLocalMove snaps instantly. Each DOPunchPosition shakes
                        // 0.03 upward with 10 vibrations over 100 seconds, and SetLoops(-1)
                        // repeats it forever.
                        seq.Append(jetL.transform.DOLocalMove(jetLpos, 0f))
                    .Join(jetL.transform.DOScaleY(0.8f, 0.2f))
                    .Join(jetL.transform.DOScaleZ(0.8f, 0.2f))
                    .Join(jetL.transform.DOPunchPosition(new Vector3(0f, 0.03f, 0f), 100f, 10, 1f).SetLoops(-1))
                    .Join(jetR.transform.DOLocalMove(jetRpos, 0f))
                    .Join(jetR.transform.DOScaleY(0.8f, 0.2f))
                    .Join(jetR.transform.DOScaleZ(0.8f, 0.2f))
                    .Join(jetR.transform.DOPunchPosition(new Vector3(0f, 0.03f, 0f), 100f, 10, 1f).SetLoops(-1));
                    }
                    else
                    {
                        seq.Append(transform.DOLocalMove(m_JetFirePosition, 0f))
                   .Join(transform.DOScaleY(0.8f, 0.2f))
                   .Join(transform.DOScaleZ(0.8f, 0.2f))
                   .Join(transform.DOPunchPosition(new Vector3(0f, 0.03f, 0f), 100f, 10, 1f).SetLoops(-1));
                    }
                }
                else if (jetType == JetType.Foot)
                {
                    seq.Append(jetL.transform.DOLocalMove(jetLpos, 0f))
                        .Join(jetL.transform.DOScaleY(1.2f, 0.6f))
                        .Join(jetL.transform.DOScaleZ(1.2f, 0.6f))
                        .Join(jetL.transform.DOPunchPosition(new Vector3(0f, 0.06f, 0f), 100f, 10, 1f).SetLoops(-1))
                        .Join(jetR.transform.DOLocalMove(jetRpos, 0f))
                        .Join(jetR.transform.DOScaleY(1.2f, 0.6f))
                        .Join(jetR.transform.DOScaleZ(1.2f, 0.6f))
                        .Join(jetR.transform.DOPunchPosition(new Vector3(0f, 0.06f, 0f), 100f, 10, 1f).SetLoops(-1));
                }
            }
            else
            {
                if (jetType == JetType.Jet1)
                {
                    if (BothJetAnime)
                    {
                        seq.Append(jetL.transform.DOScaleY(0.8f, 0.2f))
                        .Join(jetL.transform.DOScaleZ(0.99f, 0.2f))
                         .Join(jetR.transform.DOScaleY(0.8f, 0.2f))
                        .Join(jetR.transform.DOScaleZ(0.99f, 0.2f));

                    }
                    else
                    {
                        seq.Append(transform.DOScaleY(0.8f, 0.2f))
                       .Join(transform.DOScaleZ(0.99f, 0.2f));
                    }
                }
                else if (jetType == JetType.Foot)
                {
                    // Foot eases toward 2.8 by 2.99 over 2.2 seconds, a much larger flame than the
                    // 0.8 by 0.99 used for Jet1.
                    seq.Append(jetL.transform.DOScaleY(2.8f, 2.2f))
                        .Join(jetL.transform.DOScaleZ(2.99f, 2.2f))
                        .Join(jetR.transform.DOScaleY(2.8f, 2.2f))
                        .Join(jetR.transform.DOScaleZ(2.99f, 2.2f));
                }
            }

            // Set after the sequence is built, so the next call takes the step-down branch.
            state = state_Weak;
        }

        public void AnimeStrongLoop()
        {
            if (jetType == JetType.Jet1)
            {
                seq.Kill(false);
                state = state_Strong;
                if (BothJetAnime)
                {
                    // Snapping back to the cached positions drops any offset left by the killed
                    // punch loops.
                    seq.Append(jetL.transform.DOScale(1f, 0.20f))
                        .Join(jetL.transform.DOLocalMove(new Vector3(jetLpos.x, jetLpos.y, jetLpos.z), 0f))
                        .Join(jetR.transform.DOScale(1f, 0.20f))
                        .Join(jetR.transform.DOLocalMove(new Vector3(jetRpos.x, jetRpos.y, jetRpos.z), 0f));
                }
                else
                {
                    seq.Append(transform.DOScale(1f, 0.20f))
                        .Join(transform.DOLocalMove(new Vector3(m_JetFirePosition.x, m_JetFirePosition.y, m_JetFirePosition.z), 0f));
                }
            }
            else
            {
                seq.Kill(false);
                state = state_Strong;
                // Foot grows uniformly to 4.3 over 2 seconds, compared with 1 over 0.2 seconds for
                // Jet1.
                seq.Append(jetL.transform.DOScale(4.3f, 2f))
                    .Join(jetL.transform.DOLocalMove(new Vector3(jetLpos.x, jetLpos.y, jetLpos.z), 0f))
                    .Join(jetR.transform.DOScale(4.3f, 2f))
                    .Join(jetR.transform.DOLocalMove(new Vector3(jetRpos.x, jetRpos.y, jetRpos.z), 0f));
            }
        }

        //ジェットの停止
        public void AnimeStop()
        {
            Debug.Log("AnimeStop");
            SoundManager.Instance.PlaySe("fireboo1");
            if (jetType == JetType.Jet1)
            {

                seq.Kill(false);
                if (BothJetAnime)
                {
                    // Each jet's 0.1 upward move has its own OnComplete, so with a pair
                    // JetFireDissapear runs once per jet and calls CloseStart twice.
                    seq.Append(jetL.transform.DOLocalMove(new Vector3(jetLpos.x, jetLpos.y + 0.1f, jetLpos.z), 0.4f).OnComplete(JetFireDissapear))
            .Join(jetL.transform.DOScaleZ(0.72f, 0.2f))
            .Join(jetR.transform.DOLocalMove(new Vector3(jetRpos.x, jetRpos.y + 0.1f, jetRpos.z), 0.4f).OnComplete(JetFireDissapear))
            .Join(jetR.transform.DOScaleZ(0.72f, 0.2f));
                }
                else
                {
                    seq.Append(transform.DOLocalMove(new Vector3(m_JetFirePosition.x, m_JetFirePosition.y + 0.1f, m_JetFirePosition.z), 0.4f).OnComplete(JetFireDissapear))
            .Join(transform.DOScaleZ(0.72f, 0.2f));
                }
            }
            else
            {
                seq.Kill(false);
                seq.Append(jetL.transform.DOLocalMove(new Vector3(jetLpos.x, jetLpos.y + 0.1f, jetLpos.z), 0.4f).OnComplete(JetFireDissapear))
            .Join(jetL.transform.DOScaleZ(1.2f, 1f))
            .Join(jetR.transform.DOLocalMove(new Vector3(jetRpos.x, jetRpos.y + 0.1f, jetRpos.z), 0.4f).OnComplete(JetFireDissapear))
            .Join(jetR.transform.DOScaleZ(1.2f, 1f));
            }
        }

        //ジェットの表示終了
        void JetFireDissapear()
        {
            Debug.Log("JetFireDis");

            // A lone Jet1 flame is this object, so the whole object hides; a pair hides only the
            // child jets and keeps this object active.
            if (jetType == JetType.Jet1 && !BothJetAnime)
            {
                //自身非表示
                gameObject.SetActive(false);
            }
            else
            {
                jetL.SetActive(false);
                jetR.SetActive(false);
            }

            // Returning to OFF makes the next weak loop rebuild from the rest position.
            state = state_OFF;
            seq.Kill(false);

            if (m_JetPack != null)
            {
                // Hands over to the jet pack, which then animates closed.
                m_JetPack.CloseStart();
            }
        }
    }
}
