/*
 * Steers a NavMeshAgent toward the goal transform. Start caches the agent, if this object has one,
 * and sends it to goal. Update then re-sends goal's position only when SystemManager.FrameCnt is
 * 0, 7 or 15, and only if it has changed. Because goal is public, reassigning it at run time
 * changes the target at the next such frame.
 */
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    //敵１
    public class Enemy1 : MonoBehaviour
    {
        Transform player;
        private RigidbodyCharacterController RigidCC;

        public Transform goal;// 目指す場所
        UnityEngine.AI.NavMeshAgent agent;// Agentを取得

        // Start is called before the first frame update
        void Start()
        {
            // Without an agent, agent stays null and Update never sets a destination.
            if (gameObject.HasComponent<UnityEngine.AI.NavMeshAgent>()) // 内部のコンポーネントを取得する必要なものになかった
            {
                agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
                if (goal != null) //攻撃対象が固定じゃなくなったので、初期の対象確認もさせておく
                {
                    agent.destination = goal.position;
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Limiting updates to these FrameCnt values keeps path requests infrequent while a
            // moving goal is still followed.
            if (SystemManager.FrameCnt == 0||SystemManager.FrameCnt==7|| SystemManager.FrameCnt == 15)
            {
                if (goal != null && agent != null && goal.position != agent.destination)
                {
                    agent.destination = goal.position;
                }
            }
        }
    }
}
