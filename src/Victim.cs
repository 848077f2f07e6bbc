using UnityEngine;

public class Victim : MonoBehaviour {
	public GameObject Bubble;	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Follows Bubble horizontally only; height and depth stay fixed.
		transform.position = new Vector3(Bubble.transform.position.x, transform.position.y, transform.position.z);
	}
}
