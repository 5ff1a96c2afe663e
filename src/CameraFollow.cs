/*
 * Each frame moves this object to the center point plus the Player's offset divided by dividby,
 * then pins x to 0 and z to -10.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform player;
	public Transform centerPoint;
	public float dividby;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void Update () {
		Vector3 newpos =  centerPoint.position + ((player.position - centerPoint.position) / dividby);
		newpos.z = -10;
		newpos.x = 0;
		transform.position = newpos;
	}
}
