/*
 * After each frame's updates, this hides and locks the cursor and sets this object's local z
 * rotation to the negative of parent's local y rotation.
 */
using UnityEngine;

public class MatchRot : MonoBehaviour {
	public GameObject parent;

	void LateUpdate () {
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
		Vector3 parentEuler = parent.transform.localEulerAngles;

		Vector3 myEuler = transform.localEulerAngles;
		myEuler.z = -parentEuler.y;
		transform.localEulerAngles = myEuler;
	}
}
