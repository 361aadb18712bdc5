using UnityEngine;

public class CompassArrowHandler : MonoBehaviour {
	public Transform player;
	private float needed;
	private float lastRot;
	private float rotationAmount;

	// Use this for initialization
	void Start () {
	
		player = GameObject.Find ("PlayerController").gameObject.transform;

	}
	
	// Update is called once per frame
	void Update () {

		needed = player.rotation.eulerAngles.y - lastRot;
		lastRot = player.rotation.eulerAngles.y;

		transform.RotateAround (transform.position, transform.up, needed);
	
	}
}
