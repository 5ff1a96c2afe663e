// Drives the example's race scene through the stand-in's frames and keys, one test at a time.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the race end to end. The constructor gives each test a freshly built scene, and time
/// moves only through Program.Run, which runs whole frames with the given key held. Go and OnBeat
/// cover the two common openings: reaching a running race, and pressing on a beat. Load never
/// resets the engine's frame counter, so Time.time keeps rising across tests.
/// </summary>
public class RaceTests {
	public RaceTests () => RaceScene.Load ();

	/// <summary>
	/// First throws when no object has the name. With two eyes, "Eye" finds the one built first, at
	/// x -3.9.
	/// </summary>
	static GameObject Find (string name) => Engine.scene.First (g => g.name == name);
	static T Get<T> (string name) => Find (name).GetComponent<T> ();
	static Transform Player => Find ("Player").transform;
	/// <summary>
	/// Opponents come in scene order, so the one at x -1.5 is first.
	/// </summary>
	static OpponentSnail_Movement[] Opponents => Engine.scene.Select (g => g.GetComponent<OpponentSnail_Movement> ()).Where (o => o != null).ToArray ();

	// Space after the press-start text, then past GO!.
	static void Go () {
		// 2.1 s is enough for the press-start text to show. The single space frame starts the
		// countdown, and 3.1 s covers 3, 2, 1 and GO!.
		Program.Run (null, 2.1f);
		Program.Run ("space", 0);
		Program.Run (null, 3.1f);
	}

	// Waits for the next beat to open its window, then presses space in it.
	static void OnBeat (Rhythm r) {
		int frames = 0;
		do {
			Program.Run (null, 0);
		} while (r.timeOfBeat != Time.time && ++frames < 30);
		Program.Run ("space", 0);
	}

	/// <summary>
	/// Taking the absolute dot product treats q and -q, which are the same rotation, alike. 2·acos
	/// of it is the angle between the rotations, in degrees.
	/// </summary>
	static float Angle (Quaternion a, Quaternion b) => (float)(Math.Acos (Math.Min (1, Math.Abs (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w))) * 2 * Mathf.Rad2Deg);

	[Fact]
	public void SpaceCountsDownToGo () {
		Text title = Get<Text> ("Title");
		Program.Run (null, 2.1f);
		Assert.True (Get<Text> ("PressStart").enabled);
		Program.Run ("space", 0);
		string seen = title.text, last = seen;
		// 200 frames are about 3.3 s, long enough for the whole count; only changes of the title
		// are collected.
		for (int i = 0; i < 200; i++) {
			Program.Run (null, 0);
			if (title.text != last) {
				seen += " " + (last = title.text);
			}
		}
		Assert.Equal ("READY 3 2 1 GO!", seen);
		Assert.True (Get<Snail_Move> ("Player").enabled && Opponents.All (o => o.enabled));
		Program.Run (null, 1);
		Assert.False (title.enabled);
	}

	[Fact]
	public void WithoutSpaceNothingCountsDown () {
		Program.Run (null, 6);
		Assert.Equal ("READY", Get<Text> ("Title").text);
		Assert.False (Get<Snail_Move> ("Player").enabled || Opponents.Any (o => o.enabled));
	}

	[Fact]
	public void HeldArrowMovesAndTurnsTheSnailAndTheTailsFollow () {
		Snail_Move move = Get<Snail_Move> ("Player");
		Go ();
		Vector3 start = Player.position;
		Program.Run ("right", 1);
		Assert.True (Player.position.x > start.x + 0.5f);
		Assert.True (Angle (Player.rotation, Quaternion.Euler (0, 0, -90)) < 1);
		Assert.True (move.tail.position == move.tailObj.position && move.tail2.position == move.tailObj2.position);
		Assert.True (Angle (move.tail.rotation, Quaternion.identity) > 45);
	}

	[Fact]
	public void SnailStandsWithoutKeysAndComboAddsSpeedPerFive () {
		Rhythm r = Get<Rhythm> ("Player");
		Go ();
		Vector3 start = Player.position;
		Program.Run (null, 1);
		Assert.True (Player.position == start);
		for (int i = 0; i < 5; i++) {
			OnBeat (r);
		}
		Program.Run ("up", 0.2f);
		// 12 frames of up at 1/60 s: mSpeed 2, plus 1 for a combo of five, gives 0.2 × 3 = 0.6 in
		// y, checked to three decimals.
		Assert.Equal (0.2f * (2 + 1), Player.position.y - start.y, 3);
	}

	[Fact]
	public void SpaceOnTheBeatScores () {
		Rhythm r = Get<Rhythm> ("Player");
		OnBeat (r);
		Assert.Equal (("YES!", 1, r.pointsGiven), (r.feedbackText.text, r.comboCounter, r.points));
	}

	[Fact]
	public void RhythmRules () {
		Rhythm r = Get<Rhythm> ("Player");
		OnBeat (r);
		// a window with no press
		Program.Run (null, 0.9f);
		Assert.Equal (("no.", 0), (r.feedbackText.text, r.comboCounter));
		// after that miss, a press on the beat: no "no." at the window's end
		OnBeat (r);
		Program.Run (null, 0.35f);
		Assert.Equal (("YES!", 1), (r.feedbackText.text, r.comboCounter));
		// after the next miss, a second press in the window counts nothing
		Program.Run (null, 0.5f);
		OnBeat (r);
		Program.Run (null, 0.27f);
		Program.Run ("space", 0);
		// The points are 10 from each of the three scoring presses. The extra press neither adds
		// 10 nor resets the combo of 1.
		Assert.Equal ((1, r.pointsGiven * 3), (r.comboCounter, r.points));
		// above comboStart the points are pointsGiven times the combo
		OnBeat (r);
		OnBeat (r);
		int before = r.points;
		OnBeat (r);
		// This third press brings the combo to 4, above comboStart 3, so it scores 10 × 4 = 40.
		Assert.Equal (r.pointsGiven * 4, r.points - before);
		// slime grows by 1 per 5 combo
		OnBeat (r);
		Program.Run (null, 0.4f);
		// The fifth press in a row makes combo 5, and the slime copy comes at scale 2. Last takes
		// the copy placed most recently in the scene.
		Assert.Equal (2, Engine.scene.Last (g => g.name == "Slime").transform.localScale.x);
		// a press outside the window
		Program.Run (null, 0.03f);
		Program.Run ("space", 0);
		Assert.Equal (("no.", 0), (r.feedbackText.text, r.comboCounter));
	}

	[Fact]
	public void OpponentsMoveAndLeaveSlime () {
		Go ();
		Vector3[] start = Opponents.Select (o => o.transform.position).ToArray ();
		Vector3 playerTail = Get<Rhythm> ("Player").tail.position;
		Program.Run (null, 1);
		Assert.All (Opponents.Zip (start), p => Assert.True (p.First.transform.position != p.Second));
		// At least four slime copies must lie away from the player's tail, so the player's own
		// slime does not count.
		Assert.True (Engine.scene.Count (g => g.name == "Slime" && g.transform.position != playerTail) >= 4);
	}

	[Fact]
	public void OpponentKeepsItsHeadingOnAnUnknownDirectionAndPicksAtOnceOnABump () {
		OpponentSnail_Movement o = Opponents[0];
		o.possibleDirs = new[] { "Left" };
		Go ();
		Quaternion heading = o.transform.rotation;
		o.possibleDirs = new[] { "Bumped" };
		// At 0.9 above the player, the two 1 by 1 boxes overlap, since 0.9 × 2 < 2, so the next
		// frame sends both a collision.
		o.transform.position = Player.position + Vector3.up * 0.9f;
		Program.Run (null, 0);
		Assert.Equal ("Bumped", o.mDir);
		Program.Run (null, 0.5f);
		// The unknown direction leaves the heading as it was, to three decimals of a degree.
		Assert.Equal (0, Angle (o.transform.rotation, heading), 3);
	}

	[Fact]
	public void PlayerReachingTheFinishEndsTheRaceAndItStartsAgain () {
		GameObject finish = Find ("Finish");
		Go ();
		// At mSpeed 2 from y -4, 4.5 s takes the player past y 4, where the finish box is reached.
		Program.Run ("up", 4.5f);
		Assert.True (Get<Text> ("FinishText").enabled);
		Assert.Equal ("FINISHED!", Get<Text> ("FinishText").text);
		Program.Run (null, 5);
		Assert.DoesNotContain (finish, Engine.scene);
		Assert.Equal ("READY", Get<Text> ("Title").text);
	}

	[Fact]
	public void OnlyThePlayerWithTrigTrueFinishes () {
		Race race = Get<Race> ("Finish");
		Opponents[0].transform.position = race.transform.position;
		// An opponent on the finish does not end the race, and neither does the player while
		// trigTrue is false.
		Program.Run (null, 0);
		race.trigTrue = false;
		Player.position = race.transform.position;
		Program.Run (null, 0);
		Assert.False (race.finishTrue || race.finishText.enabled);
	}

	[Fact]
	public void CameraSitsHalfwayBetweenItsCentreAndThePlayer () {
		Go ();
		Program.Run ("right", 1);
		Program.Run (null, 0);
		Vector3 camera = Find ("Camera").transform.position, centre = Find ("Centre").transform.position;
		Assert.True (camera == new Vector3 (0, (centre.y + Player.position.y) / 2, -10));
	}

	[Fact]
	public void RingGrowsAndIsGoneAtMaxSize () {
		Go ();
		GameObject ring = Find ("Ring");
		CircleThingController c = ring.GetComponent<CircleThingController> ();
		float scale = ring.transform.localScale.x;
		Program.Run (null, 0);
		Assert.Equal (scale + c.growSpeed, ring.transform.localScale.x, 4);
		// 90 more frames at growSpeed 0.1 add 9 to the scale, more than maxSize 8 needs. Destroy
		// takes the ring out of the scene, but its transform can still be read.
		Program.Run (null, 1.5f);
		Assert.DoesNotContain (ring, Engine.scene);
		Assert.True (ring.transform.localScale.x >= c.maxSize);
	}

	[Fact]
	public void KidsEyesTurnTowardsItsSnail () {
		Kid kid = Get<Kid> ("Kid");
		Program.Run (null, 2);
		foreach (Transform eye in kid.eyes) {
			Vector3 d = kid.mySnail.position - eye.position;
			Quaternion towards = Quaternion.AngleAxis (Mathf.Atan2 (d.y, d.x) * Mathf.Rad2Deg + 90, Vector3.forward);
			Assert.True (Angle (eye.rotation, towards) < 1);
		}
	}

	[Fact]
	public void RingShrinksAnEyeThatGrowsBack () {
		EyeController eye = Get<EyeController> ("Eye");
		Vector3 start = eye.transform.localScale;
		Go ();
		Program.Run (null, 1.5f);
		Assert.True (eye.shrinking && eye.transform.localScale.x < start.x);
		// a ring while it grows back: it shrinks again, then grows back
		Program.Run (null, 3.5f);
		Assert.True (!eye.shrinking && eye.transform.localScale.x < start.x);
		UnityEngine.Object.Instantiate (Get<StartGame> ("StartGame").circleThing, eye.transform.position, Quaternion.identity);
		Program.Run (null, 8);
		Assert.True (!eye.shrinking && eye.transform.localScale == start);
	}

	[Fact]
	public void OnlyOneShrinkAndNotForThePlayer () {
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		Transform eye = Find ("Eye").transform;
		Player.position = eye.position;
		// The player over an eye sends the eye a trigger contact, which must not print SHRINKING.
		Program.Run (null, 0);
		Assert.DoesNotContain ("SHRINKING", log.ToString ());
		GameObject ring = Get<StartGame> ("StartGame").circleThing;
		UnityEngine.Object.Instantiate (ring, eye.position, Quaternion.identity);
		Program.Run (null, 0.2f);
		UnityEngine.Object.Instantiate (ring, eye.position, Quaternion.identity);
		// The second ring, 0.2 s after the first, must add no line for either eye.
		Program.Run (null, 0.2f);
		// once for each of the two eyes that the rings cover
		Assert.Equal (2, Regex.Matches (log.ToString (), "SHRINKING").Count);
	}

	[Fact]
	public void TextMeshesAreDrawnAtOrderTen () {
		Program.Run (null, 0);
		// Label built these renderers at order 0, so the 10 is set by a script within the first
		// frame.
		Assert.All (new[] { "Feedback", "Points", "Combo" }, n => Assert.Equal (10, Get<MeshRenderer> (n).sortingOrder));
	}
}
