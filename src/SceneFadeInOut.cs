/*
 * Fades a full-screen image in from black or out to black. Each physics step checks three states
 * in order: ending, then a timed pause held at black that can quit the application, then starting.
 * Setting all three flags at once therefore fades to black, holds black for the pause and then
 * fades back in.
 */
using UnityEngine;
using UnityEngine.UI;


public class SceneFadeInOut : MonoBehaviour {
	
	public float fadeSpeed = 0.4f;          
	public bool sceneStarting = true;      
	public bool sceneEnding = false;      
	public Image image;
	public bool scenePaused = false;      
	public bool doQuit = false;      

	private float pausedTimer = 0.5f;

	void Awake ()
	{
		image.color = Color.black;
	}
	
	
	void FixedUpdate ()
	{
		// While sceneEnding is set, the pause timer does not count down.
		if(sceneEnding)
			EndScene();
		else if(scenePaused){
			// In FixedUpdate, Time.deltaTime returns the fixed step.
			pausedTimer -= Time.deltaTime;
			image.color = Color.black;
		    if(pausedTimer < 0) {
				scenePaused = false;
				if(doQuit){
					Application.Quit();
				}

		    }

		}
		else if(sceneStarting)
			StartScene();
	}

	
	void FadeToClear ()
	{
		Color col = image.color;
		col.a = Mathf.Clamp01(col.a - fadeSpeed * Time.deltaTime);

		image.color = col;
	}
	
	
	void FadeToBlack ()
	{
		Color col = image.color;
		col.a = Mathf.Clamp01(col.a + fadeSpeed * Time.deltaTime);
		image.color = col;
	}
	
	
	void StartScene ()
	{
		FadeToClear();
		
		// With fadeSpeed 0.4 and 0.02 s steps, alpha drops 0.008 per step, so it takes about 119
		// steps to go from 1 down to 0.05.
		if (image.color.a <= 0.05f)
		{
			image.color = Color.clear;
			image.enabled = false;
			sceneStarting = false;
		}
	}

	
	public void EndScene ()
	{

		image.enabled = true;
		
		FadeToBlack();
		
		if (image.color.a >= 0.95f)
			sceneEnding = false;
	}
}
