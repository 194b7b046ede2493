/*
 * Adds two private fields that Unity does not serialize, so neither shows in the inspector;
 * m_GameObject stays null until code assigns it.
 */
using UnityEngine;

namespace Opsive.ThirdPersonController.Integration.FinalIK
{
    public partial class FinalIKControllerBridge
    {
        private GameObject m_GameObject;
        //SharedManager.InitializeSharedFieldsがカメラから設定する
        private SharedMethod<Vector3> m_TargetLookPosition;
    }
}
