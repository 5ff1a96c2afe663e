/*
 * Ends the race when the Player enters this trigger while trigTrue is set. It shows FINISHED!,
 * plays the cheer clip, spawns circleThing at the player every 0.3 seconds, and reloads the
 * current level after five seconds. finishTrue makes this happen only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Race : MonoBehaviour {

	public GameObject finishLine;
	public GameObject finishTrigger;
	public GameObject circleThing;
	public bool trigTrue;
	public bool finishTrue;
	public Text finishText;
	public AudioClip cheer;
	private Transform player;
	private AudioSource myAudSor;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator Celebrate () {
		Instantiate (circleThing, player.position, Quaternion.identity);
		yield return new WaitForSeconds(0.3f);
		StartCoroutine("Celebrate");
	}
	IEnumerator FinishGame () {
		yield return new WaitForSeconds(5);
		// Reloading the scene also ends the repeating Celebrate loop.
		Application.LoadLevel(Application.loadedLevel);
	}
	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.transform.tag == "Player" && trigTrue && !finishTrue) {
			finishTrue = true;
			finishText.enabled = true;
			finishText.text = "FINISHED!";
			myAudSor = GetComponent<AudioSource> ();
			myAudSor.clip = cheer;
			myAudSor.Play ();
			StartCoroutine("Celebrate");
			StartCoroutine ("FinishGame");
		}
	}
}
