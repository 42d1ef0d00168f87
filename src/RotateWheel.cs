/*
 * Turns target about axis at a rate that jumps to 1 when the character controller hits the object
 * named Wheel_088, then decays toward 0 each physics step.
 */
using UnityEngine;

public class RotateWheel : MonoBehaviour {

	public Vector3 axis = Vector3.forward;
	public float pushPower = 1;
	public GameObject target;

	public float decaySpeed = 0.1f;
	public float rotateAmount = 1;

	private float amount = 0;
	
	void OnControllerColliderHit(ControllerColliderHit hit){
		if(hit.gameObject.name != "Wheel_088"){
			return;
		}
		Debug.Log("hit " + hit.gameObject.name);
		amount = 1;
	}

	void FixedUpdate(){

		// A decaySpeed of 0.1 with 0.02 s steps keeps 99.8% of amount per step.
		amount = Mathf.Lerp(amount, 0, decaySpeed*Time.fixedDeltaTime);

	}

	void LateUpdate(){
		// Multiplying on the left turns the target about the world-space axis.
		target.transform.rotation = Quaternion.AngleAxis (Time.deltaTime * amount * rotateAmount, axis) * target.transform.rotation;
	}

	void Start(){
		Debug.Log ("Start");
	}
}
