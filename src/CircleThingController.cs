using UnityEngine;

public class CircleThingController : MonoBehaviour {

	public float growSpeed;
	public float maxSize;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Grows by growSpeed every frame, so the lifetime is frame-rate dependent; the object
		// destroys itself once it reaches maxSize.
		if (transform.localScale.x < maxSize) {
			transform.localScale += new Vector3(growSpeed, growSpeed, 0);
		} else {
			Destroy (gameObject);
		}
	}
}
