/*
 * Shows numbered sets of lines one at a time, each advanced by a left click, and holds the
 * player's walk speed at zero while they show. After a set ends, GameTrigger.triggered and the day
 * counter choose what follows. Enough triggers lead to a park-closing set. Set 8 leads to a day
 * reset through the fader and WaterTrigger. Set 10 leads to a fade-out and quit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;



public class TextDisplay : MonoBehaviour {
	
	public Text gText;
	/// <summary>
	/// The index is the set number passed to DisplayText. This class starts sets 6, 7, 9 and 11
	/// itself, and the check after a set treats sets 0 to 5 as trigger sets on day 0.
	/// </summary>
	public string[][] texts = new string[][]{
		new string[]{
			"A king, wishing to survey his kindom more completely, built a giant ferris wheel.",
			"As he ascended, he saw more of his kindom, but it became ever smaller.",
			"And he also saw more of the sky, which grew ever greater.",
			"By the time it returned him back down, he had forgotten he'd ever been king."
		},
		new string[]{
			"Three children, out in the woods all day, asked an old woman for food.",
			"The woman turned them away.",
			"They came back two further times, and both times she turned them away.",
			"Later on, the old woman regretted her decision, and went to find them.",
			"She found the children ascending up into the sky.",
			"She begged them to come down, that she would feed them, but they did not listen."
		},
		new string[]{
			"There was a whale who was in love with the sea.",
			"The whale asked the sea to marry, but the sea rejected it.",
			"Spurned, the whale took refuge on land and dried out."
		},
		new string[]{
			"A man married the sun, but did not trust her.",
			"He constructed a large sundial so that he might always know where she was.",
			"Every night she promised she would return in the morning, but he never believed her."
		},
		new string[]{
			"A man would pick roses every day for his wife.",
			"He realized that he loved not his wife, but the roses.",
			"He built this temple, and sacrificed his wife to the god of roses."
		},
		new string[]{
			"A woman was in flight from the sun.",
			"She hid in a dark cave.",
			"So intense was the sun's gaze that it burned through the rock, revealing her.",
			"The woman apologised to herself for denying herself the sun's radiance."
		}, 
		new string[]{
			"<color=yellow>Ah, we made it.</color>",
			"<color=yellow>We'll have a great time!</color>",
			"<color=cyan>That's not saying much - I always have a great time when I'm with you.</color>",
		},
		new string[]{
			"<color=red>ANNOUNCEMENT</color>",
			"<color=red>THE PARK IS CLOSED FOR THE DAY</color>",
			"<color=yellow>Ah, I guess we have to go.</color>",
		},
		new string[]{
			"<color=yellow>I thought that was rad, I hope you enjoyed it!</color>",
			"<color=cyan>I had fun, but the best part was just hanging with you.</color>",
			"<color=yellow>Are you actually capable of appreciating anything?</color>",
			"<color=yellow>Anyway, I'll check the rest of it out next week and let you know how it is.</color>",
		},
		new string[]{
			"<color=yellow>Back! Time to check out the rest - </color>",
			"<color=yellow>Been waiting for this all week!</color>",
		},
		new string[]{
			"<color=yellow>Hmm, I didn't enjoy that so much without my friend.</color>",
		},
		new string[]{
			"<color=red>ANNOUNCEMENT</color>",
			"<color=red>THE PARK IS CLOSED FOR THE DAY</color>"
		}
	};

	public WaterTrigger waterTrigger;
	public FirstPersonController fps;
	public SceneFadeInOut fader;
	public GameObject[] triggers;
	public GameObject centralTriggerDay1, centralTriggerDay2;

	/// <summary>
	/// Starts at 0 and goes up once, when set 8 ends. It selects which trigger count closes the
	/// park.
	/// </summary>
	private int day = 0;

	/// <summary>
	/// Speed given back to the controller once text is done.
	/// </summary>
	private float walkSpeed;

	public AudioClip textClip, closingSound;
	/// <summary>
	/// Stopping the running set and restoring speed first lets a new set interrupt an old one. Its
	/// coroutine then zeroes speed again before its first yield.
	/// </summary>
	public void DisplayText(int i){
		StopAllCoroutines();
		fps.m_WalkSpeed = walkSpeed;
		StartCoroutine("DoText", i);
	}

	public IEnumerator DoText(int i){

		fps.m_WalkSpeed = 0;

		string[] text = texts[i];

		foreach(string s in text ) {
			AudioSource.PlayClipAtPoint(textClip, Camera.main.transform.position);
			gText.text = s;

			// Each line stays until a left-button press, then 0.2 s passes before the next line
			// and its sound.
			while(true){

				gText.text = s;

				if(Input.GetMouseButtonDown(0)){
					yield return new WaitForSeconds(.2f);

					break;
				}
				yield return null;
			}


		}
		AudioSource.PlayClipAtPoint(textClip, Camera.main.transform.position);

		// && binds tighter than ||, so this reads as (a trigger set on day 0 with 3 triggers
		// fired) or (day 1 with 4 fired). The count is not reset between days, so day 1 closes at
		// the fourth trigger overall.
		if (i <= 5 && day == 0 && GameTrigger.triggered == 3 || 
			day == 1 && GameTrigger.triggered == 4){
			// Destroyed triggers compare equal to null in Unity and are skipped.
			foreach (GameObject tr in triggers) {
				if (tr == null) continue;
				tr.SetActive(false);
			}

			if (day == 0) {
				//all triggered - show closing up
				
				centralTriggerDay1.SetActive(true);
				gText.text = string.Empty;
				// DisplayText stops this coroutine only at its next yield, so it ends after the closing sound.
				yield return new WaitForSeconds(.05f);
				DisplayText(7);
				AudioSource.PlayClipAtPoint(closingSound, Camera.main.transform.position);
			} else {
				centralTriggerDay2.SetActive(true);
				gText.text = string.Empty;
				yield return new WaitForSeconds(.05f);
				DisplayText(11);
				AudioSource.PlayClipAtPoint(closingSound, Camera.main.transform.position);

			}
			// The chained set's coroutine takes over the walk speed from here.
			yield break;

		 
		}

		gText.text = string.Empty;

		//FADE + OTHER CLIP
		 

		if(i == 8){
			// On the fader, this sequence fades to black, pauses, then fades back in. After 1.8 s
			// of fading, WaterTrigger, called with null, moves the player back to the start.
			day++;
			fader.sceneStarting = true;
			fader.sceneEnding = true;
			fader.scenePaused = true;

			yield return new WaitForSeconds(1.8f);

			waterTrigger.OnTriggerEnter(null);

			// Only triggers that were not fired and destroyed come back.
			foreach(GameObject tr in triggers) {
				if(tr == null) continue;
				tr.SetActive(true);
			}

			yield return new WaitForSeconds(1.8f);
			DisplayText(9);
			yield break;
			
			


		}

		// With doQuit set, the fader quits the application when its pause ends, and clearing
		// sceneStarting stops it fading back in.
		if(i == 10) {
			fader.sceneEnding = true;
			fader.scenePaused = true;
			fader.doQuit = true;
			fader.sceneStarting = false;
		}
	
		fps.m_WalkSpeed = walkSpeed;

		yield break;

	}

	
	/// <summary>
	/// walkSpeed must be set before DisplayText(6), which copies it into the controller.
	/// </summary>
	public void Start () {
		walkSpeed = 14;
		DisplayText(6);
	}

}
