using UnityEngine;

/// <summary>
/// Applies _color once at Start; later changes to _color have no effect.
/// </summary>
public class TextColor : MonoBehaviour {
	//used in main menu texts
	public Color _color;
	
	// Use this for initialization
	void Start () {
		//set the text color
		guiText.material.color = _color;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
