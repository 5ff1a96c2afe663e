/*
 * Steers the player snail from the Horizontal and Vertical axes. While either axis is nonzero, the
 * snail crawls along its local up axis and eases toward the pressed heading, and its two tail
 * segments follow it. Speed rises with the combo of the Rhythm component on the same object. The
 * cheer clip plays once when the component starts.
 */
using UnityEngine;

public class Snail_Move : MonoBehaviour {

	public float mSpeed;
	public float rSpeed;
	public float prevRot;
	public bool moving;
	public GameObject finishLineObj;
	public Transform tailObj;
	public Transform tail;
	public Transform tailObj2;
	public Transform tail2;

	public Transform eyeL;
	public Transform eyeR;
	public AudioClip cheer;
	private Rhythm mRhythm;
	private Quaternion rightEye;
	private Quaternion leftEye;
	private Quaternion forwardEye;
	private AudioSource myAudSor;

	// Use this for initialization
	void Start () {
		// Rhythm and AudioSource must be on this same object, because GetComponent looks only
		// here.
		mRhythm = GetComponent<Rhythm> ();
		myAudSor = GetComponent<AudioSource> ();
		myAudSor.clip = cheer;
		myAudSor.Play ();
	}
	
	void Update () {
		Move ();
		tail.position = tailObj.position;
		tail2.position = tailObj2.position;
		// The near tail turns at twice rSpeed and the far one at 1.5 times, so the far segment
		// trails further behind.
		tail.transform.rotation = Quaternion.Slerp (tail.transform.rotation, transform.rotation, rSpeed *2 *Time.deltaTime);
		tail2.transform.rotation = Quaternion.Slerp (tail2.transform.rotation, transform.rotation, rSpeed*1.5f * Time.deltaTime);


//	Eye Rotation
		rightEye = Quaternion.Euler (0, 0, 30);
		leftEye = Quaternion.Euler (0, 0, -30);
		forwardEye = Quaternion.Euler (0, 0, 0);

		prevRot = 0;
	}

	void Move () {
		Vector2 temp = new Vector2 (Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));

		if (temp.x != 0 || temp.y != 0) {
			moving = true;
		} else {
			moving = false;
		}

		if (moving) {
			// Integer division means a combo of 10 adds 2 to mSpeed and a combo of 4 adds nothing.
			transform.Translate (Vector3.up * (mSpeed + mRhythm.comboCounter / 5) * Time.deltaTime);
		}

		// With diagonal input, both the horizontal and vertical slerps run in the same frame, the
		// vertical one last, so each frame pulls toward both headings.
		if (moving) {		
			if (temp.x > 0) {
				Quaternion rightRot = Quaternion.Euler (new Vector3 (0, 0, -90));
				transform.rotation = Quaternion.Slerp (transform.rotation, rightRot, rSpeed * Time.deltaTime);
			} else if (temp.x < 0) {
				Quaternion leftRot = Quaternion.Euler (new Vector3 (0, 0, 90));
				transform.rotation = Quaternion.Slerp (transform.rotation, leftRot, rSpeed * Time.deltaTime);
			}
			if (temp.y > 0) {
				Quaternion upRot = Quaternion.Euler (new Vector3 (0, 0, 0));
				transform.rotation = Quaternion.Slerp (transform.rotation, upRot, rSpeed * Time.deltaTime);
			} else if (temp.y < 0) {
				Quaternion downRot = Quaternion.Euler (new Vector3 (0, 0, 180));
				transform.rotation = Quaternion.Slerp (transform.rotation, downRot, rSpeed * Time.deltaTime);
			}
		} 
	}
}
