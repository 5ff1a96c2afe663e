/*
 * Shrinks this object when a non-Player collider enters its trigger, holds it shrunk for waitTime,
 * then grows it back to the scale saved in Start. Shrink and Grow each take one Lerp step per
 * frame and then start a fresh copy of themselves by name. The shrinking flag blocks a new trigger
 * until the hold ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EyeController : MonoBehaviour {

	public Vector3 startScale;
	public Vector3 shrinkScale;
	public float shrinkRate;
	public float waitTime;
	public bool shrinking;

	void Start () {
		startScale = transform.localScale;
	}
	
	void Update () {

	}

	IEnumerator Shrink () {
		if (transform.localScale != shrinkScale) {
			transform.localScale = Vector3.Lerp (transform.localScale, shrinkScale, shrinkRate * Time.deltaTime);

			yield return null;
			StartCoroutine ("Shrink");
		} else {
			yield return new WaitForSeconds (waitTime);
			shrinking = false;
			StartCoroutine ("Grow");
		}
	}
	IEnumerator Grow () {
		if (transform.localScale != startScale) {
			transform.localScale = Vector3.Lerp (transform.localScale, startScale, shrinkRate * Time.deltaTime);


			yield return null;
			StartCoroutine ("Grow");
		} else {
			yield return null;
		}
	}

	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.transform.tag != "Player" && !shrinking) {
			shrinking = true;
			print ("SHRINKING");
			// Stopping Grow first keeps the two coroutines from pulling the scale in opposite
			// directions.
			StopCoroutine ("Grow");
			StartCoroutine ("Shrink");
		}
	}
}
