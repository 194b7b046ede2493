/*
 * Returns vehicles to a repaired, stationary state. ResetAll runs the patrol, player-car and mob
 * resets, and the patrol reset runs as a coroutine that handles at most one repaired car per
 * frame. Every reset path ends in CarRepair. CarRepair repairs damage, moves known cars by name to
 * fixed spawn poses, heals the car, zeroes its rigidbody motion and re-enables its control and
 * attack components.
 */
using EVP;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using Opsive.ThirdPersonController.Effects;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public partial class CarManager : MonoBehaviour
{
	[SerializeField]
	public static CarManager Instance;

	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}

	public void ResetAll()
	{
		ResetPatrolCars();
		ResetMyCars();
		ResetMobCars();
	}

	public void ResetPatrolCars()
	{
		StartCoroutine(ResetPatrolCarsStart());
	}
	/// <summary>
	/// Only patrol cars whose CarAttack currently has an attacker are reset, and they get Driver[i]
	/// back, so PatrolCars and Driver must share indices. Skipped cars do not yield, so the frame
	/// spacing applies only to repaired cars.
	/// </summary>
	private IEnumerator ResetPatrolCarsStart()
	{
		CarAttack carAttack;
		for(int i=0; i < PatrolCars.GetLength(0); i++)
		{
			carAttack = PatrolCars[i].GetComponent<CarAttack>();
			if(carAttack.GetAttacker() == null) continue;
			carAttack.SetAttacker(Driver[i]);
			CarRepair(PatrolCars[i]);
			yield return null;
		}
	}

	/// <summary>
	/// Without an index, only the first MyCars entry is repaired.
	/// </summary>
	public void ResetMyCars()
	{
		CarRepair(MyCars[0]);
	}
	public void ResetMyCars(int num)
	{
		CarRepair(MyCars[num]);
	}

	public void ResetMobCars()
	{

	}

	public void CarRepair(GameObject CarObj)
	{
		if(CarObj.GetComponent<VehicleDamage>()!=null)
		{
			CarObj.GetComponent<VehicleDamage>().Repair();
		}
		// Poses are picked by substring match on the object name. The checks are independent, so a
		// name that matches several keys ends at the last matching pose. A name that matches none
		// keeps its current transform.
		if(CarObj.name.IndexOf("CompactCar (White")>=0)
		{
			CarObj.transform.SetPositionAndRotation(new Vector3(30.35f, 0.1f, -80.39f),Quaternion.identity);
		}
		if(CarObj.name.IndexOf("Car_SportsCar1")>=0)
		{
			CarObj.transform.SetPositionAndRotation(new Vector3(43.39f, 0.14f, -67.59f),Quaternion.Euler(0.0f, 90.0f, 0.0f));
		}
		if(CarObj.name.IndexOf("SedanCar1")>=0)
		{
			CarObj.transform.SetPositionAndRotation(new Vector3(288.2f, -0.015f, 4.3f),Quaternion.Euler(0.0f, -90.0f, 0.0f));
		}
		if(CarObj.name.IndexOf("KeitoraCar1")>=0)
		{
			CarObj.transform.SetPositionAndRotation(new Vector3(242.13f, 0f, 339.68f),Quaternion.Euler(0.0f, -180.0f, 0.0f));
		}
		if(CarObj.name.IndexOf("MiniBanCar1")>=0)
		{
			CarObj.transform.SetPositionAndRotation(new Vector3(315.61f, -0.015f, 339.85f),Quaternion.Euler(0.0f, -92.7f, 0.0f));
		}
		if(CarObj.name.IndexOf("KyukyuSyaNew1")>=0)
		{
			CarObj.transform.SetPositionAndRotation(new Vector3(198.5f, 0.31f, -180.46f),Quaternion.Euler(0.0f, 90.0f, 0.0f));
		}
		if(CarObj.name.IndexOf("PatoCar(Compact)1")>=0)
		{
			CarObj.transform.SetPositionAndRotation(new Vector3(236.65f, -0.015f, -229.42f),Quaternion.Euler(0.0f, -180.0f, 0.0f));
		}
		if(CarObj.name.IndexOf("CompactCar (Blue)")>=0)
		{
			CarObj.transform.SetPositionAndRotation(new Vector3(236.65f, -0.015f, -229.42f),Quaternion.Euler(0.0f, -90, 0.0f));
		}
		if(CarObj.name.IndexOf("SedanCar (2)")>=0)
		{
			CarObj.transform.SetPositionAndRotation(new Vector3(110.41f, -0.015f, 23.94f),Quaternion.Euler(0.0f, -90f, 0.0f));
		}
		if(CarObj.name.IndexOf("SedanCar (yakuza)")>=0)
		{
			CarObj.transform.SetPositionAndRotation(new Vector3(-33.32f, -0.015f, 119.66f),Quaternion.Euler(0.0f, -180f, 0.0f));
		}

		CarHealth Health = CarObj.GetComponent<CarHealth>();
		if(Health!=null)
		{
			Health.Heal(Health.MaxHealth);
		}
		// Unlike the other components, the Rigidbody is not null-checked, so every object passed
		// in must have one or this line throws.
		Rigidbody rigid = CarObj.GetComponent<Rigidbody>();
		rigid.velocity = Vector3.zero;
		rigid.angularVelocity  = Vector3.zero;
		rigid.ResetInertiaTensor();
		// The controller and CarAttack are re-enabled so a repaired car can drive and attack
		// again.
		VehicleController vc = CarObj.GetComponent<VehicleController>();
		if(vc!=null)
		{
			vc.enabled = true;
		}
		CarAttack ca = CarObj.GetComponent<CarAttack>();
		if(ca != null)
		{
			ca.enabled = true;
		}
	}

}
