/*
 * At Start this picks one random snail and a random skin color, then each frame turns every eye
 * toward that snail.
 */
using UnityEngine;

public class Kid : MonoBehaviour {

	public Color[] skinColors;
	public Transform[] snails;
	public Transform[] eyes;
	public Transform mySnail;
	public float lookSpeed;
	private SpriteRenderer mySpriRend;

	// Use this for initialization
	void Start () {
		mySnail = snails [Random.Range (0, snails.Length)];
		mySpriRend = GetComponent<SpriteRenderer> ();
		mySpriRend.color = skinColors [Random.Range (0, skinColors.Length)];
	}
	
	// Update is called once per frame
	void Update () {
		foreach (Transform eye in eyes) {
			Vector3 diff = mySnail.position - eye.position;
			// Atan2 gives the angle from the eye to the snail, so a snail directly to the right
			// gives 0 and rot_z becomes 90 degrees.
			float rot_z = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg + 90f;
			Quaternion newRot = Quaternion.AngleAxis (rot_z, Vector3.forward);
			eye.rotation = Quaternion.Slerp (eye.rotation, newRot, Time.deltaTime * lookSpeed);
		}
	}
}
