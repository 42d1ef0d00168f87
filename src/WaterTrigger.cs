/*
 * Records the player's start position and rotation and the main camera's rotation. It restores
 * them whenever any collider enters, or when TextDisplay calls it with null.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class WaterTrigger : MonoBehaviour {

	public GameObject player;

	Vector3 initpos, initrot, camrot;

	void Start () {
		initpos = player.transform.position;
		initrot = player.transform.eulerAngles;
		camrot =  Camera.main.transform.eulerAngles;
	}

	public void OnTriggerEnter(Collider other){
		Debug.Log("TOUCHWATER");
		player.transform.position = initpos;
		player.transform.eulerAngles = initrot;
		Camera.main.transform.eulerAngles = camrot;

	}

}
