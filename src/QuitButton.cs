using UnityEngine;

public class QuitButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		//hidden until the game ends
		gameObject.guiText.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseOver()
	{
		//prevent build function for the bases
		GUIOver.isOver = true;
		//highlight with a red text color
		gameObject.guiText.material.color = new Color(1,0,0,1);
		// GUIOver.isOver is set above so this click is not also taken as a lane click behind the
		// button.
		if(Input.GetButtonDown("Select"))
		{
			//return to the menu
			Application.LoadLevel("Menu");
		}
	}
	//reset color
	void OnMouseExit()
	{
		gameObject.guiText.material.color = new Color(1,1,1,1);
	}
}
