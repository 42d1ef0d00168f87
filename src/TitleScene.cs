/*
 * Hides and locks the cursor. On the first left click it shows startClip, cuts the label to its
 * first line and loads MainScene half a second later. Further clicks are ignored.
 */
using UnityEngine;
using UnityEngine.UI;


public class TitleScene : MonoBehaviour {
	public GameObject startClip;
	public Text utext;

	bool starting = false;
	// Use this for initialization
	void Start () {
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;
	}



	public void change() {

		Application.LoadLevel("MainScene");
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			if (starting) return;
			startClip.SetActive(true);
			utext.text = utext.text.Split('\n')[0];
			starting = true;
			Invoke("change", .5f);
		} 
	}
}
