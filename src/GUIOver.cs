using UnityEngine;

//this class is attached to all the GUI elements that can be over
//when OnMouseOver happens, isOver is true, indicating that other mouse actions are prevented
//this happens because otherwise a unit spawns when a (buildable) lane behind the GUI is clicked 
public class GUIOver : MonoBehaviour
{
	/// <summary>
	/// Static, so one flag is shared by every GUI element and read by Grid on mouse over.
	/// </summary>
	public static bool isOver;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	
	//empty the bool at the end of the frame, because mouseover can jump from an on mouseover position to wherever the mouse goes
	void LateUpdate()
	{
		// Cleared every frame so the flag only blocks lane clicks while a GUI element is actually
		// hovered.
		isOver = false;
	}
}
