/*
 * Tests the scripts through Game.Run with the commands a player types, judging them by the lines
 * written to the console and by the objects Game keeps in its static fields. Each test gets a
 * fresh instance whose constructor empties the scene and captures the console; it then builds a
 * scene with Game.Title or Game.MainScene and plays commands through Run or Play. Play replays the
 * shared story up to a marker, and Count and Near turn the output and angles into checks.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is static: the tests of this one class run one at a time, each from an empty scene.
public class JobTests {
	/// <summary>
	/// Receives everything the game writes, since the constructor makes it the console's output.
	/// </summary>
	StringWriter output = new StringWriter();

	// The whole story as a player types it; the day tests play it up to a point.
	const string story = "click,click,click,enter Story2,click,click,click,enter Story3,click,click,click,"
		+ "enter Story4,click,click,click,wait .1,click,click,click,move 5 0 5 90,enter Central1,click,click,click,click,"
		+ "wait 2.6,wait 3,click,click,enter Story0,click,click,click,click,enter Story5,click,click,click,click,"
		+ "enter Story1,click,click,click,click,click,click,wait .1,click,click,enter Central2,click,wait 1";

	public JobTests () {
		Engine.Reset();
		Console.SetOut(output);
	}

	/// <summary>
	/// Each comma-separated piece goes to Game.Run as one typed line, so no command here may
	/// contain a comma.
	/// </summary>
	static void Run (string commands) {
		foreach (string command in commands.Split(',')) Game.Run(command);
	}

	/// <summary>
	/// Plays story to the end of the first place last appears: Play("wait .1") stops at the first
	/// wait .1, while Play("wait 1") plays it all, since wait .1 does not contain wait 1.
	/// </summary>
	static void Play (string last) {
		Game.MainScene();
		Run(story[..(story.IndexOf(last) + last.Length)]);
	}

	/// <summary>
	/// Splitting on the line plus a newline gives one more piece than there are matches: output of
	/// scene MainScene and its newline splits into two pieces, so the count is 1.
	/// </summary>
	int Count (string line) { return output.ToString().Split(line + Environment.NewLine).Length - 1; }

	/// <summary>
	/// Compares angles modulo 360: 359.995 against 0 gives (359.995 + 540) % 360 - 180 = -0.005,
	/// within .01.
	/// </summary>
	static bool Near (float angle, float expected) { return Math.Abs((angle - expected + 540) % 360 - 180) < .01f; }

	[Fact]
	public void TitleClickLoadsTheMainSceneOnce () {
		Game.Title();
		// A single click must leave the title text and load nothing; the load line appears only
		// after a second click and a wait.
		Run("click");
		Assert.False(Cursor.visible);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.True(GameObject.Find("StartClip").activeSelf);
		Assert.Equal("Fables", Game.shown.text);
		Assert.Equal(0, Count("scene MainScene"));
		Run("click,wait 1");
		Assert.Equal(1, Count("scene MainScene"));
	}

	[Fact]
	public void DialogueShowsALinePerClickAndHoldsThePlayer () {
		Game.MainScene();
		// One frame lets the scene's scripts start before the first line is compared.
		Game.Frame();
		foreach (string line in Game.td.texts[6]) {
			Assert.Equal(line, Game.shown.text);
			Assert.Equal(0, Game.fps.m_WalkSpeed);
			Run("click");
		}
		Assert.Equal("", Game.shown.text);
		Assert.Equal(14, Game.fps.m_WalkSpeed);
		Assert.Equal(4, Count("sound text"));
		Run("enter Story0,click,enter Story1,click,click,click,click");
		Assert.Equal(Game.td.texts[1][4], Game.shown.text);
		Assert.Equal(0, Game.fps.m_WalkSpeed);
	}

	[Fact]
	public void StoryTriggerTellsItsStoryOnlyToThePlayer () {
		Game.MainScene();
		// The wait lets the scene start; an entry by the hub's Collider must change nothing, while
		// the player's entry counts and removes Story3.
		Run("wait .1,enter Story3 Wheel_088");
		Assert.Equal(0, GameTrigger.triggered);
		Assert.Equal(Game.td.texts[6][0], Game.shown.text);
		Run("enter Story3");
		Assert.Equal(1, GameTrigger.triggered);
		Assert.Equal(Game.td.texts[3][0], Game.shown.text);
		Assert.Null(GameObject.Find("Story3"));
	}

	[Fact]
	public void FirstDayClosesAfterThreeStories () {
		Play("wait .1");
		Assert.Equal(Game.td.texts[7][0], Game.shown.text);
		Assert.Equal(0, Game.fps.m_WalkSpeed);
		Assert.Equal(1, Count("sound closing"));
		Assert.True(Game.td.centralTriggerDay1.activeSelf);
		Assert.All(Game.td.triggers, t => Assert.True(t == null || !t.activeSelf));
	}

	[Fact]
	public void NextDayFadesOutResetsThePlayerAndFadesIn () {
		Play("wait 2.6");
		Assert.Equal(1, Game.fader.image.color.a);
		Assert.Equal(new Vector3(0, 1, -10), Game.player.transform.position);
		Assert.True(Near(Game.player.transform.eulerAngles.y, 0));
		Assert.NotNull(GameObject.Find("Story0"));
		Assert.Null(GameObject.Find("Story2"));
		Run("wait 3");
		Assert.False(Game.fader.image.enabled);
		Assert.Equal(Game.td.texts[9][0], Game.shown.text);
		Assert.Equal(0, Game.fps.m_WalkSpeed);
	}

	[Fact]
	public void SecondDayClosesAfterTheCentralTriggerAndThreeStories () {
		Play("enter Story1");
		Assert.False(Game.td.centralTriggerDay2.activeSelf);
		Run("click,click,click,click,click,click,wait .1");
		Assert.Equal(Game.td.texts[11][0], Game.shown.text);
		Assert.Equal(2, Count("sound closing"));
		Assert.True(Game.td.centralTriggerDay2.activeSelf);
		Assert.Null(GameObject.Find("Story5"));
	}

	[Fact]
	public void EndingFadesToBlackAndQuits () {
		Play("wait 1");
		Assert.False(Engine.quit);
		Run("wait 2");
		Assert.True(Game.fader.image.color.a >= .95f);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FaderFadesInThenOutHoldsBlackAndQuits () {
		Game.MainScene();
		Game.Frame();
		Assert.True(Game.fader.image.color.a > .9f && Game.fader.image.enabled);
		Run("wait 2.5");
		Assert.Equal(0, Game.fader.image.color.a);
		Assert.False(Game.fader.image.enabled);
		// Sets the ending flags by hand, without playing the story, to time the fade to black and
		// the quit.
		Game.fader.sceneEnding = Game.fader.scenePaused = Game.fader.doQuit = true;
		Run("wait 2.6");
		Assert.Equal(1, Game.fader.image.color.a);
		Assert.True(Game.fader.image.enabled);
		Assert.False(Engine.quit);
		Run("wait .4");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void WaterPutsPlayerAndCameraBackToTheSpawnPose () {
		Game.MainScene();
		Run("wait .1,move 5 0 5 90");
		Camera.main.transform.localEulerAngles = new Vector3(20, 0, 0);
		Run("enter Water");
		Assert.Equal(new Vector3(0, 1, -10), Game.player.transform.position);
		Assert.True(Near(Game.player.transform.eulerAngles.y, 0));
		Assert.True(Near(Camera.main.transform.eulerAngles.x, 0) && Near(Camera.main.transform.eulerAngles.y, 0));
	}

	[Fact]
	public void WheelSpinsWhenThePlayerBumpsItAndSlowsDown () {
		Game.MainScene();
		Run("hit Story0,wait 1");
		// Hitting a story trigger must not turn the wheel; hitting the hub starts it, and ten
		// seconds later one second turns it less than the first second did.
		Assert.Equal(0, Game.wheel.transform.eulerAngles.z);
		Run("hit Wheel_088,wait 1");
		float first = Game.wheel.transform.eulerAngles.z;
		Run("wait 10");
		float before = Game.wheel.transform.eulerAngles.z;
		Run("wait 1");
		Assert.InRange(first, .9f, 1);
		Assert.InRange(Game.wheel.transform.eulerAngles.z - before, .1f, first - .1f);
	}

	[Fact]
	public void CarriageKeepsItsWorldRotationWhileTheWheelTurns () {
		Game.MainScene();
		Game.Frame();
		Transform carriage = Game.carriages[0].transform;
		// Sets the wheel's world rotation directly; one frame later the carriage must have undone
		// the parent's roll.
		Game.wheel.transform.eulerAngles = new Vector3(0, 0, 40);
		Game.Frame();
		Assert.True(Near(carriage.eulerAngles.z, 0));
	}

	[Fact]
	public void RollFollowsTheParentsYawNegated () {
		Game.MainScene();
		Run("move 0 0 0 30");
		// A yaw of 30 degrees must give a local roll of 330, that is -30.
		Assert.True(Near(Game.compass.transform.localEulerAngles.z, 330));
		Assert.False(Cursor.visible);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
	}
}
