/*
 * Drives a computer-controlled snail that keeps crawling along its local up axis, eases toward one
 * of four headings, drags two tail segments behind it and drops slime every half second.
 * PickDirection picks a heading from possibleDirs at random and repeats after waitTime seconds. A
 * collision restarts it so a new heading is picked at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpponentSnail_Movement : MonoBehaviour {

	public float mSpeed;
	public float rSpeed;
	public int waitTime;
	public string[] possibleDirs;
	public string mDir;
	public Transform tailObj;
	public Transform tail;
	public Transform tailObj2;
	public Transform tail2;
	public GameObject slime;


	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes its upper bound, so waitTime is 1 to 5 seconds.
		waitTime = Random.Range (1, 6);
		StartCoroutine ("PickDirection");
		StartCoroutine ("SquirtGoo");
	}
	
	// Update is called once per frame
	void Update () {
		tail.position = tailObj.position;
		tail2.position = tailObj2.position;
		// The near tail turns at twice rSpeed and the far one at 1.5 times, so the far segment
		// lags more.
		tail.transform.rotation = Quaternion.Slerp (tail.transform.rotation, transform.rotation, rSpeed *2 *Time.deltaTime);
		tail2.transform.rotation = Quaternion.Slerp (tail2.transform.rotation, transform.rotation, rSpeed*1.5f * Time.deltaTime);

		// A string other than these four leaves the heading as it is while the snail keeps moving.
		switch (mDir) { //rotate
		case "Up":
			Quaternion upRot = Quaternion.Euler (new Vector3 (0, 0, 0));
			transform.rotation = Quaternion.Slerp (transform.rotation, upRot, rSpeed * Time.deltaTime);
			break;

		case "Down":
			Quaternion downRot = Quaternion.Euler (new Vector3 (0, 0, 180));
			transform.rotation = Quaternion.Slerp (transform.rotation, downRot, rSpeed * Time.deltaTime);
			break;

		case "Right":
			Quaternion rightRot = Quaternion.Euler (new Vector3 (0, 0, -90));
			transform.rotation = Quaternion.Slerp (transform.rotation, rightRot, rSpeed * Time.deltaTime);
			break;

		case "Left":
			Quaternion leftRot = Quaternion.Euler (new Vector3 (0, 0, 90));
			transform.rotation = Quaternion.Slerp (transform.rotation, leftRot, rSpeed * Time.deltaTime);
			break;
		}

		transform.Translate (Vector3.up * mSpeed * Time.deltaTime);
	}

	IEnumerator SquirtGoo () {
		Instantiate (slime, tail.position, transform.rotation);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine("SquirtGoo");
	}

	IEnumerator PickDirection () {
		mDir = possibleDirs [Random.Range (0, possibleDirs.Length)];
		yield return new WaitForSeconds (waitTime);
		StartCoroutine ("PickDirection");
	}

	/// <summary>
	/// Stopping first drops the pending wait, and the restart picks a new heading immediately.
	/// </summary>
	void OnCollisionEnter2D (Collision2D coll) {
		StopCoroutine ("PickDirection");
		StartCoroutine ("PickDirection");
	}
}
