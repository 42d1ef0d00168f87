/*
 * When a collider whose name contains "FPS" enters, or the collider is null, this adds one to the
 * shared static count, shows this trigger's text set and destroys itself.
 */
using UnityEngine;


public class GameTrigger : MonoBehaviour {

	public int triggerId;
	public static int triggered = 0;

	public TextDisplay td;

	void Start () {
		triggered = 0;
	}


	void OnTriggerEnter(Collider other){
		if (other != null && !other.name.Contains("FPS")) return;

		triggered++;

		td.DisplayText(triggerId);
		Destroy(this.gameObject);
	}



}
