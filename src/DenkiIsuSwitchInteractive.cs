/*
 * An interaction target that always reports itself ready; Interact has an empty body.
 */
using UnityEngine;
using Opsive.ThirdPersonController;

public class DenkiIsuSwitchInteractive : MonoBehaviour, IInteractableTarget 
{

	void Awake()
	{
		
	}

	public void Interact()
	{
		

	}
	public bool IsInteractionReady()
	{
		return true;
	}
}
