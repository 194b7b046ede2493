/*
 * Loads the wsimulator scene, arms the boy through typed console commands, then checks that the
 * AimIK and LookAtIK solvers share one target kept at the camera's look position. Full-body IK
 * stays off until aiming, pins both hands while aiming and lets go afterwards. After a further
 * item switch the target stops following.
 */
using Opsive.ThirdPersonController;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class IkTests : Play
    {
        // B20: with the pistol in his right hand the boy looks at the camera's look position, his left hand left as it
        // is until he aims; aiming pins both hands; an equipped type he holds no item of stops the IK.
        [Fact]
        public void AimAndLookFollowTheCamera()
        {
            Start("wsimulator");
            // After picking up items 1 and 4, SwitchItem equips one; the checks below expect the
            // pistol in the right hand.
            Type("call PlayerBoy Inventory PickupItem 1 1", "call PlayerBoy Inventory PickupItem 4 1", "call PlayerBoy Inventory SwitchItem", "run 0.2");
            var camera = The<CameraController>("Main Camera");
            Transform target = Find("PlayerBoy Target").transform;
            var aim = The<AimIK>("PlayerBoy");
            var body = The<FullBodyBipedIK>("PlayerBoy");
            Assert.Same(target, aim.solver.target);
            Assert.Same(target, The<LookAtIK>("PlayerBoy").solver.target);
            // Before aiming only look-at runs, so the left hand keeps its rest rotation.
            Assert.False(aim.enabled || body.enabled);
            Assert.Equal(camera.TargetLookPosition(), target.position);
            Assert.Equal(Quaternion.identity, Find("PlayerBoy/root/Hips/Spine/Chest/LeftHand").transform.rotation);

            // Moving the boy first means a matching target proves it followed rather than stayed
            // put.
            Type("call PlayerBoy Transform Translate 10,0,5 World", "call PlayerBoy RigidbodyCharacterController set_Aim True", "run 0.2");
            Transform right = Find("PlayerBoy/root/Hips/Spine/Chest/RightHand").transform, left = Find("PlayerBoy/root/Hips/Spine/Chest/LeftHand").transform;
            Assert.Equal(camera.TargetLookPosition(), target.position);
            Assert.Same(Find("PlayerBoy/root/Hips/Spine/Chest/RightHand/Pistol").transform, aim.solver.transform);
            Assert.Equal(right.position, body.solver.rightHandEffector.position);
            Assert.Equal(left.position, body.solver.leftHandEffector.position);
            // A weight of 1 pins the left hand to its bone, and the right arm keeps its rotation.
            Assert.Equal(1f, body.solver.leftHandEffector.positionWeight);
            Assert.Equal(1f, body.solver.GetLimbMapping(FullBodyBipedChain.RightArm).maintainRotationWeight);
            Type("call PlayerBoy RigidbodyCharacterController set_Aim False", "run 0.2");
            Assert.Equal(0f, body.solver.rightHandEffector.positionWeight);

            // The second switch leaves an equipped type with no held item, so the target stops
            // tracking.
            Type("call PlayerBoy Inventory SwitchItem", "call PlayerBoy Transform Translate 5,0,0 World", "run 0.2");
            Assert.NotEqual(camera.TargetLookPosition(), target.position);
        }

        static GameObject Find(string name)
        {
            return Player.Commands.Find(name);
        }
    }
}
