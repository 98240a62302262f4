/*
 * Moves the truck with a CharacterController while the player has control. The Vertical axis and
 * MoveSpeed drive motion along the truck's local right axis, and Horizontal turns it. A separate
 * staged speed in Variables.truckSpeed is raised by touch or the up key and lowered otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class Phase1_Truck_CharacterController : MonoBehaviour {
	
	public float MoveSpeed;
	public float RotationSpeed;
	
	private CharacterController cc;
	
	// Use this for initialization
	void Start () {
		cc = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {		
		if(Variables.giveControlsToPlayer)
		{		
			Vector3 moveAmount = Input.GetAxis("Vertical") * transform.TransformDirection(Vector3.right) * MoveSpeed;
			
			if(Input.GetKey("up") || Input.touchCount > 0)
			{
				// Below the starting speed the starting acceleration applies, then up to the
				// moving speed the moving acceleration applies; one step can overshoot the moving
				// speed, and the next frame clamps it.
				if(Variables.truckSpeed < Constants.truckStartingSpeed)
				{
					Variables.truckSpeed += Constants.truckStartingAcceleration;
				}
				else if(Variables.truckSpeed <= Constants.truckMovingSpeed)
				{
					Variables.truckSpeed += Constants.truckMovingAcceleration;
				}
				else
				{
					Variables.truckSpeed = Constants.truckMovingSpeed;
				}
			}
			else
			{
				// Any speed at or below zero, including a step that went negative, is snapped to
				// 0.
				if(Variables.truckSpeed <= Constants.truckStartingSpeed && Variables.truckSpeed > 0)
				{
					Variables.truckSpeed -= Constants.truckStartingAcceleration;
				}
				else if(Variables.truckSpeed > Constants.truckStartingSpeed && Variables.truckSpeed <= Constants.truckMovingSpeed)
				{
					Variables.truckSpeed -= Constants.truckMovingAcceleration;
				}
				else if(Variables.truckSpeed > Constants.truckMovingSpeed)
				{
					Variables.truckSpeed -= Constants.truckMovingAcceleration;
				}
				else
					Variables.truckSpeed = 0;
			}
			// Down adds a second deceleration step in the same frame, on top of any coast-down or
			// acceleration applied above.
			if(Input.GetKey("down"))
			{
				if(Variables.truckSpeed <= Constants.truckStartingSpeed && Variables.truckSpeed > 0)
				{
					Variables.truckSpeed -= Constants.truckStartingAcceleration;
				}
				else if(Variables.truckSpeed > Constants.truckStartingSpeed && Variables.truckSpeed <= Constants.truckMovingSpeed)
				{
					Variables.truckSpeed -= Constants.truckMovingAcceleration;
				}
				else if(Variables.truckSpeed > Constants.truckMovingSpeed)
				{
					Variables.truckSpeed -= Constants.truckMovingAcceleration;
				}
				else
					Variables.truckSpeed = 0;
			}	
			
			transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * RotationSpeed * Time.deltaTime, 0));
			cc.Move(moveAmount*Time.deltaTime);
			// SimpleMove ignores the vertical part of its argument and applies gravity itself,
			// which keeps the truck grounded.
			cc.SimpleMove(Physics.gravity);
		}
	}	
}
