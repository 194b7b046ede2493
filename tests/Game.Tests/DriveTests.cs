using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Integrations.EVP;
using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    // B13: getting into a car in front of the player, driving it and getting out.
    public class DriveTests : Play
    {
        static float Health(string name)
        {
            return Find(name).GetComponent<Health>().CurrentHealth;
        }

        string Can(string who)
        {
            return Type("call " + who + " DriveEdyVehicle CanStartAbility").Trim();
        }

        // The boy walks up to his parked sports car and gets in: he sits on the driver's seat, the car takes over
        // (body moving, input, camera, drive buttons) and hurts whom it hits as his, only with the pedal down; he
        // gets out a step beside the seat and the car is parked again as its own.
        [Fact]
        public void PlayerGetsInDrivesAndGetsOut()
        {
            Start("wsimulator", 1f);
            Type("call PlayerBoy RigidbodyCharacterController SetPosition 40,0,-61");
            Assert.True(The<Rigidbody>("Car_SportsCar1").isKinematic);
            Assert.Equal("True", Can("PlayerBoy"));
            Type("call PlayerBoy DriveEdyVehicle StartAbility", "run 1");

            SystemManager sm = SystemManager.Instance;
            Assert.True(sm.DriveModeNow);
            Assert.True(sm.isSportsCar);
            Assert.Equal(The<EVP.VehicleController>("Car_SportsCar1"), sm.m_Vehicle);
            Assert.Equal(Find("Car_SportsCar1/DriverSeat").transform, Find("PlayerBoy").transform.parent);
            Assert.False(The<Rigidbody>("Car_SportsCar1").isKinematic);
            Assert.True(The<EVP.VehicleStandardInput>("Car_SportsCar1").enabled);
            Assert.Equal(Find("Car_SportsCar1").transform, The<EVP.VehicleCameraController>("Main Camera").target);
            Assert.Equal(Find("PlayerBoy"), The<CarAttack>("Car_SportsCar1").GetAttacker());
            Assert.Equal(50f, Camera.main.fieldOfView);

            Type("hit Car_SportsCar1 PlayerGirl 6");
            Assert.Equal(100f, Health("PlayerGirl"));
            The<EVP.VehicleController>("Car_SportsCar1").throttleInput = 1f;
            Type("hit Car_SportsCar1 PlayerGirl 6");
            Assert.Equal(64f, Health("PlayerGirl"));

            Type("call PlayerBoy DriveEdyVehicle StopAbility", "run 1");
            Assert.Null(Find("PlayerBoy").transform.parent);
            Assert.Equal(new Vector3(40.7f, 0.2f, -60f), Find("PlayerBoy").transform.position);
            Assert.False(sm.DriveModeNow);
            Assert.False(sm.isSportsCar);
            Assert.True(The<Rigidbody>("Car_SportsCar1").isKinematic);
            Assert.False(The<EVP.VehicleController>("Car_SportsCar1").enabled);
            Assert.Equal(Find("Car_SportsCar1"), The<CarAttack>("Car_SportsCar1").GetAttacker());
            Assert.Equal(40f, Camera.main.fieldOfView);
        }

        // Only a whole car straight ahead within reach lets one in: not from afar, not facing away, not a wreck
        // (until repaired, where the repair puts it); a car without a seat takes its driver where he stands, and one
        // without its attack part too.
        [Fact]
        public void OnlyAWholeCarAheadWithinReachLetsOneIn()
        {
            Start("wsimulator", 1f);
            Assert.Equal("False", Can("PlayerBoy"));
            Type("call PlayerBoy RigidbodyCharacterController SetPosition 40,0,-62");
            Assert.Equal("False", Can("PlayerBoy"));
            Type("call PlayerBoy RigidbodyCharacterController SetPosition 40,0,-61");
            Find("PlayerBoy").transform.rotation = Quaternion.Euler(0, 180, 0);
            Assert.Equal("False", Can("PlayerBoy"));
            Find("PlayerBoy").transform.rotation = Quaternion.identity;

            Type("hit SedanCar1 Car_SportsCar1 20");
            Assert.True(The<EVP.VehicleController>("Car_SportsCar1").BrokenFlag);
            Assert.Equal("False", Can("PlayerBoy"));
            The<UnityEngine.UI.Button>("ButtonCarRepair0").onClick.Invoke();
            Assert.Equal("False", Can("PlayerBoy"));
            Type("call PlayerBoy RigidbodyCharacterController SetPosition 42.5,0,-67.59");
            Find("PlayerBoy").transform.rotation = Quaternion.Euler(0, 90, 0);
            Assert.Equal("True", Can("PlayerBoy"));

            Type("call PlayerGirl RigidbodyCharacterController SetPosition 60,0,-61", "call PlayerGirl DriveEdyVehicle CanStartAbility",
                "call PlayerGirl DriveEdyVehicle StartAbility");
            Assert.Equal(Find("SedanCar1").transform, Find("PlayerGirl").transform.parent);
            Assert.False(SystemManager.Instance.isSportsCar);
            Assert.Equal(new Vector3(0, 0, -1), Find("PlayerGirl").transform.localPosition);

            // A car without the attack part (it is optional) takes her in and lets her out all the same.
            Type("call PlayerGirl DriveEdyVehicle StopAbility");
            Object.DestroyImmediate(The<CarAttack>("SedanCar1"));
            Assert.DoesNotContain("error", Type("call PlayerGirl DriveEdyVehicle StartAbility"));
            Assert.Equal(Find("SedanCar1").transform, Find("PlayerGirl").transform.parent);
            Assert.DoesNotContain("error", Type("run 0.5", "call PlayerGirl DriveEdyVehicle StopAbility"));
            Assert.Null(Find("PlayerGirl").transform.parent);
        }
    }
}
