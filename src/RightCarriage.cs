using UnityEngine;
public class RightCarriage : MonoBehaviour {
	public Quaternion initRot;
	// Use this for initialization
	void Start () {
		initRot = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplying the start rotation every frame keeps this upright while its parent turns.
		transform.rotation = initRot;
	}
}
