using UnityEngine;
using UnityEngine.UI;

public class GUIController : MonoBehaviour {

	public GameObject[] GUIStuff;


	// Use this for initialization
	void Start () {
		// Each entry needs a MeshRenderer, and order 10 draws these above the sprites.
		foreach (GameObject thing in GUIStuff) {
			thing.GetComponent<MeshRenderer>().sortingOrder = 10;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
