/*
 * Runs the start screen. After two seconds it shows the press-start text and waits for Space, then
 * counts down 3, 2, 1, GO! one second apart. At GO! it spawns circleThing at the player and
 * enables every opponent's movement and the player's Snail_Move, then hides the title a second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartGame : MonoBehaviour {

	public Text titleText;
	public Text pressStartText;
	public GameObject circleThing;
	public Transform player;
	public OpponentSnail_Movement[] oSnails;
	public Snail_Move pSnail;

	// Use this for initialization
	void Start () {
		StartCoroutine ("WaitToStart");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator WaitToStart () {
		yield return new WaitForSeconds(2);
		pressStartText.enabled = true;
		StartCoroutine ("StartTheGame");
	}

	IEnumerator StartTheGame () {
		// GetKeyDown is true only in the frame the key goes down, so this check restarts itself
		// every frame until it catches that frame.
		if (Input.GetKeyDown (KeyCode.Space)) {
			yield return null;
			pressStartText.enabled = false;
			StartCoroutine ("CountDown");
		} else {
			yield return null;
			StartCoroutine ("StartTheGame");
		}
	}

	IEnumerator CountDown () {
		titleText.text = "3";
		yield return new WaitForSeconds(1);
		titleText.text = "2";
		yield return new WaitForSeconds(1);
		titleText.text = "1";
		yield return new WaitForSeconds(1);
		titleText.text = "GO!";
		Instantiate (circleThing, player.position, Quaternion.identity);
		foreach (OpponentSnail_Movement oSM in oSnails) {
			oSM.enabled = true;
		}
		pSnail.enabled = true;
		yield return new WaitForSeconds(1);
		titleText.enabled = false;
	}
}
