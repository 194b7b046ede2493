using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    // B17: the area triggers and what is shown or paused by where the player and the camera are.
    public class AreaTests : Play
    {
        static void Send(string target, string message, string other)
        {
            Find(target).SendMessage(message, Find(other).GetComponent<Collider>());
        }

        // The camera entering an area shows that area's numbered object, leaving hides it; the player in a school
        // room shows the room at SystemManager's next visibility check and hides it when gone.
        [Fact]
        public void CameraAreasAndSchoolRoomsShowWhatIsNear()
        {
            Start("wsimulator");
            Send("EnterAreaPark", "OnTriggerEnter", "Main Camera");
            Assert.True(Find("ParkBenches").activeSelf);
            Assert.False(Find("ParkTrees").activeSelf);
            Send("EnterAreaPark", "OnTriggerExit", "Main Camera");
            Assert.False(Find("ParkBenches").activeSelf);

            Type("enter EnterAreaSchl1F4 Student1", "run 1");
            Assert.False(Find("HokenRoom").activeSelf);
            Type("enter EnterAreaSchl1F4 PlayerBoy", "run 1");
            Assert.True(Find("HokenRoom").activeSelf);
            Type("exit EnterAreaSchl1F4 PlayerBoy", "run 1");
            Assert.False(Find("HokenRoom").activeSelf);
        }

        // The show/hide triggers: one hidden at the start and shown while the player is inside, a group shown at
        // the start and hidden while inside, a lamp lit while inside; other characters change nothing. Objects
        // marked to hide on awake are hidden.
        [Fact]
        public void VisibleTriggersFollowThePlayerOnly()
        {
            Start("wsimulator");
            Assert.False(Find("HiddenShelf").activeSelf);
            Assert.True(Find("Goods1").activeSelf);
            Assert.False(Find("OnAwakeUnVisible").activeSelf);

            Type("enter EnterVisibleTrigger Student1", "enter EnterVisibleTriggerS Student1", "enter EnterTriggerObjActive Student1");
            Assert.False(Find("HiddenShelf").activeSelf || Find("RoomLamp").activeSelf);
            Assert.True(Find("Goods2").activeSelf);

            Type("enter EnterVisibleTrigger PlayerBoy", "enter EnterVisibleTriggerS PlayerBoy", "enter EnterTriggerObjActive PlayerBoy");
            Assert.True(Find("HiddenShelf").activeSelf && Find("RoomLamp").activeSelf);
            Assert.False(Find("Goods1").activeSelf || Find("Goods2").activeSelf);

            Type("exit EnterVisibleTrigger PlayerBoy", "exit EnterVisibleTriggerS PlayerBoy", "exit EnterTriggerObjActive PlayerBoy");
            Assert.False(Find("HiddenShelf").activeSelf || Find("RoomLamp").activeSelf);
            Assert.True(Find("Goods1").activeSelf && Find("Goods2").activeSelf);
        }

        // A character that waits for its event hides after its first frame with its body found; a frozen pose
        // stops its controller, animator and physics at once and its AI a second later.
        [Fact]
        public void CharactersHiddenAndFrozenOnStart()
        {
            Start("wsimulator");
            Assert.False(Find("Hanayome").activeSelf);
            Assert.NotNull(The<CharacterAI>("Hanayome").Root);

            GameObject pose = Find("FrozenPose");
            Assert.Equal(RigidbodyConstraints.FreezeAll, pose.GetComponent<Rigidbody>().constraints);
            Assert.False(pose.GetComponent<RigidbodyCharacterController>().enabled);
            Assert.False(pose.GetComponent<Animator>().enabled);
            Engine.Run(1.2f);
            Assert.False(pose.GetComponent<CharacterAI>().enabled);
        }

        // Off screen (behind the camera) a walker set to pause stops its animator and controller, and comes back when
        // seen; a dead one seen again stays stopped.
        [Fact]
        public void OffScreenWalkerPausesAndResumes()
        {
            Start("wsimulator");
            GameObject walker = Find("OffScreenWalker");
            GameObject mesh = walker.transform.Find("Mesh").gameObject;
            SystemManager.Instance.m_Character.transform.position = walker.transform.position + new Vector3(0, 0, 10);
            Type("run 0.1");
            Assert.False(walker.GetComponent<Animator>().enabled);
            Assert.False(walker.GetComponent<RigidbodyCharacterController>().enabled);
            Assert.False(mesh.GetComponent<IsRendered>()._isRendered);
            SystemManager.Instance.m_Character.transform.position = walker.transform.position - new Vector3(0, 0, 5);
            Type("run 0.1");
            Assert.True(walker.GetComponent<Animator>().enabled);
            Assert.True(walker.GetComponent<RigidbodyCharacterController>().enabled);
            Assert.True(mesh.GetComponent<IsRendered>()._isRendered);

            // The face seen with the hips drifted from the root brings the controller back; with the body hidden
            // it takes the bones down.
            walker.GetComponent<RigidbodyCharacterController>().enabled = false;
            walker.transform.Find("root/Hips").localPosition = new Vector3(0.7f, 0, 0);
            walker.transform.Find("Face").gameObject.SendMessage("OnBecameVisible");
            Assert.True(walker.GetComponent<RigidbodyCharacterController>().enabled);
            mesh.SetActive(false);
            walker.transform.Find("Face").gameObject.SendMessage("OnBecameVisible");
            Assert.False(walker.transform.Find("root").gameObject.activeSelf);
            mesh.SetActive(true);

            mesh.SendMessage("OnBecameInvisible");
            walker.GetComponent<Health>().InstantDeath();
            mesh.SendMessage("OnBecameVisible");
            Assert.False(walker.GetComponent<RigidbodyCharacterController>().enabled);
        }

        // A walker the player leaves far behind (out of its big trigger) is hidden and a dummy takes its place; when
        // the dummy is seen the character comes back where the dummy stands.
        [Fact]
        public void OffScreenDummyStandsInAndHandsBack()
        {
            Start("wsimulator");
            GameObject student = Find("Student1");
            student.SetActive(true);
            student.transform.position = new Vector3(5, 0, 5);
            Type("exit Cast/Student1/TriggerBig PlayerBoy");
            Assert.False(student.activeSelf);
            GameObject dummy = Engine.AllGameObjects().Find(g => g.activeSelf && g.GetComponent<IsRenderedDummy>() != null);
            Assert.Equal(student, dummy.GetComponent<IsRenderedDummy>().MobObj);
            Assert.Equal(new Vector3(5, 0, 5), dummy.transform.position);

            dummy.transform.position = new Vector3(8, 0, 5);
            dummy.SendMessage("OnBecameVisible");
            Assert.True(student.activeSelf);
            Assert.Equal(new Vector3(8, 0, 5), student.transform.position);
            Assert.False(dummy.activeSelf);
        }

        // A swimming character reaching the pool's edge stops swimming; the player is left alone.
        [Fact]
        public void SwimStopsAtThePoolEdgeForCharacters()
        {
            Start("wsimulator");
            GameObject student = Find("Student1");
            student.SetActive(true);
            Swim swim = student.GetComponent<Swim>();
            swim.StartAbility();
            Assert.True(swim.IsActive);
            Type("enter SwimUnActive Student1");
            Assert.False(swim.IsActive);
        }
        // Every off-screen dummy is walked on in turn for its character, not only those up to the one added last.
        [Fact]
        public void EveryOffScreenDummyIsWalkedOn()
        {
            Start("wsimulator");
            Find("Student1").transform.position = Find("Student9").transform.position = new Vector3(0, 0, 5000);
            GameObject first = CharacterPointManager.Instance.Add(Find("Student1"), 5);
            GameObject second = CharacterPointManager.Instance.Add(Find("Student9"), 2);
            Engine.Run(4f);
            foreach (GameObject dummy in new[] { first, second })
            {
                var last = typeof(IsRenderedDummy).GetField("LastTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                Assert.True((float)last.GetValue(dummy.GetComponent<IsRenderedDummy>()) > 1f, dummy.name);
            }
        }
    }
}
