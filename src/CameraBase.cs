using UnityEngine;

public class CameraBase : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{
	//A/D moves on the x axis
	float moveDistance = 8f;
	// Scaled by deltaTime, so full axis input moves 8 units per second at any frame rate.
	float moveHorizontal = Input.GetAxis ("Horizontal") * moveDistance * Time.deltaTime;
	//W/S moves on the z axis
	float moveVertical = Input.GetAxis ("Vertical") * moveDistance * Time.deltaTime;
	transform.Translate(new Vector3(moveHorizontal, 0.0f, moveVertical));
	}
}
