using UnityEngine;
using System.Collections;

/// <summary>
/// func 0 opens the tutorial and 1 starts a game; any other value does nothing on click.
/// </summary>
public class MenuButton : MonoBehaviour {
	//color of the text
	public Color _color;
	//hover color of the text
	public Color _overColor;
	//function is used here only for the difference of functions between starting the tutorial and a new game
	public int func;
	
	// Use this for initialization
	void Start () {
		//set the color on the text chosen
		guiText.material.color = _color;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseOver()
	{
		guiText.material.color = _overColor;
		// Acts on button release, while the in-game controls act on press.
		if(Input.GetButtonUp("Select"))
		{
			if(func == 0)
			{
				StartCoroutine(StartTutorial());
			}
			if(func == 1)
			{
				StartGame();
			}
		}
	}
	
	void StartGame()
	{
		Application.LoadLevel("Game");
	}
	//a coroutine that makes sure the particle animation (blood explosion) is played before the scene is loaded, so the animation is seen indeed
	IEnumerator StartTutorial()
	{
		//play the particle effect
		GameObject.Find("bloodfx").GetComponent<ParticleSystem>().Play();
		//wait a second
		yield return new WaitForSeconds(1f);
		//load the scene
		Application.LoadLevel("Tutorial");
	}
	
	void OnMouseExit()
	{
		//revert the color
		guiText.material.color = _color;
	}
}
