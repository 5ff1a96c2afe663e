/*
 * Runs the beat game. RhythmBeat opens a 0.35-second timing window on each beat and lights the
 * paper, space bar and grass sprites, while Update scores Space presses against that window. A hit
 * adds points, multiplied by the combo once the combo passes comboStart. A miss, or a beat with no
 * press, resets the combo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rhythm : MonoBehaviour {

	public float bpm;
	public float secsBetweenBeats;
	public bool perfectTiming;
	public bool eaten;
	public bool coolingDown;

	public SpriteRenderer paperSpriRend;
	public SpriteRenderer spaceBarSpriRend;
	public SpriteRenderer[] grassSpriRend;

	public Color paperColor;
	public Color paperStartColor;
	public Color grassColor;
	public Color grassStartColor;
	public Color spaceColor;
	public Color spaceStartColor;

	public float timeOfBeat;
	public float currentTime;
	public TextMesh feedbackText;
	public TextMesh pointsText;
	public TextMesh comboText;
	public int points;
	public int comboCounter;
	public int pointsGiven;
	public int comboStart;

	public Transform tail;
	public GameObject slime;

	void Start () {
		// Beat period in seconds, so 120 bpm gives 0.5.
		secsBetweenBeats = 60 / bpm;
		paperSpriRend.color = paperStartColor;
		feedbackText.text = string.Empty;
		comboCounter = 0;
		comboText.text = comboCounter.ToString ();
		pointsText.text = points.ToString ();
		StartCoroutine ("RhythmBeat");
		StartCoroutine ("Slime");
	}
		
	void Update () {
		currentTime = Time.time - timeOfBeat;

		if (Input.GetKeyDown (KeyCode.Space) && !eaten) {
			// Stopping any Cooldown that is already running lets the new one below restart the
			// full 0.4-second lockout.
			StopCoroutine ("Cooldown");
			if (perfectTiming) {
				eaten = true;
				feedbackText.text = "YES!";
				comboCounter ++;
				int ptsAdd = pointsGiven;
				// With pointsGiven 10 and comboStart 3, hits one to three score 10 each and the
				// fourth hit in a row scores 10*4=40.
				if (comboCounter > comboStart) {
					ptsAdd = pointsGiven * comboCounter;
				}
				points += ptsAdd;
				pointsText.text = points.ToString ();
				comboText.text = comboCounter.ToString ();
				StartCoroutine ("Cooldown");
			} else {
				feedbackText.text = "no.";
				comboCounter = 0;
				comboText.text = comboCounter.ToString ();
				StartCoroutine ("Cooldown");
			}
		} 
	}

	IEnumerator RhythmBeat () {
		timeOfBeat = Time.time;
		perfectTiming = true;
		yield return new WaitForSeconds(0.05f);
		paperSpriRend.color = paperColor;
		spaceBarSpriRend.color = spaceColor;
		foreach (SpriteRenderer spri in grassSpriRend) {
			spri.color = grassColor;
		}
		yield return new WaitForSeconds(0.3f);
		// If no Cooldown is running at the end of the window, there was no press in the last 0.4
		// seconds, so the beat counts as a miss.
		if (!coolingDown) {
			feedbackText.text = "no.";
			comboCounter = 0;
			comboText.text = comboCounter.ToString ();
			StartCoroutine ("Cooldown");
		}
		perfectTiming = false;
		paperSpriRend.color = paperStartColor;
		spaceBarSpriRend.color = spaceStartColor;
		foreach (SpriteRenderer spri in grassSpriRend) {
			spri.color = grassStartColor;
		}
		// The earlier waits already used 0.35 seconds, so each cycle lasts one beat.
		yield return new WaitForSeconds(secsBetweenBeats -0.35f);
		StartCoroutine ("RhythmBeat");
	}

	IEnumerator Slime () {
		GameObject newSlime = (GameObject)Instantiate (slime, tail.position, transform.rotation);
		// comboCounter/5 is integer division, so a combo of 7 adds 1 and a combo of 4 adds
		// nothing.
		newSlime.transform.localScale = new Vector3 (newSlime.transform.localScale.x +comboCounter/5, newSlime.transform.localScale.y +comboCounter/5, 1);
		yield return new WaitForSeconds(0.4f);
		StartCoroutine("Slime");
	}

	IEnumerator Cooldown () {
		coolingDown = true;
		yield return new WaitForSeconds(0.4f);
		feedbackText.text = string.Empty;
		eaten = false;
		coolingDown = false;
	}
}
