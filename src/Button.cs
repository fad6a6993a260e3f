using UnityEngine;

/// <summary>
/// Unit-type selector icon; _buttonId must be 0, 1 or 2, the same index as the unit prefab and team
/// colour.
/// </summary>
public class Button : MonoBehaviour {
	//manager reference
	private Manager _manager;
	//GUI texts handles for 'mouseover' text description of this button
	private GUIText _mouseover;
	private GUIText _mouseoverShadow;
	//which button this is - 0--2
	public int _buttonId;
	
	// Use this for initialization
	void Start () {
		_manager = GameObject.Find("Manager").GetComponent<Manager>();
		//link to GUI texts
		_mouseover = GameObject.Find("MouseOverText").GetComponent<GUIText>();
		_mouseoverShadow = GameObject.Find("MouseOverTextShadow").GetComponent<GUIText>();
	}
	
	/// <summary>
	/// Every button reads all three keys, but only the one whose id matches the key reacts.
	/// </summary>
	void Update() 
	{
		//shortcut of keys for the button (1,2,3)
		if(Input.GetKeyDown(KeyCode.Alpha1) && _buttonId == 0)
		{
			SetProduceUnit();
		}
		if(Input.GetKeyDown(KeyCode.Alpha2) && _buttonId == 1)
		{
			SetProduceUnit();
		}
		if(Input.GetKeyDown(KeyCode.Alpha3) && _buttonId == 2)
		{
			SetProduceUnit();
		}
	}
	void OnMouseOver()
	{
		//mark the mouse is over GUI, so that the mouse doesn't react to the scene (spawn where clicked)
		GUIOver.isOver = true;
		//set properties of texts to correspond correct on this button
		_mouseover.anchor = TextAnchor.UpperLeft;
		_mouseoverShadow.anchor = TextAnchor.UpperLeft;
		// A z of 99 above the shadow's 98 keeps the text drawn on top of its shadow.
		_mouseover.guiText.transform.position = new Vector3(0.01f, 0.75f, 99f);
		_mouseoverShadow.guiText.transform.position = new Vector3(0.01f, 0.75f, 98f);
		if(_buttonId == 0)
		{
			_mouseover.text = "HP:     !!!!!\nDAMAGE: !\nRANGE:  !\nSPEED:  !!";
			// The shadow always shows five marks per stat, so the text reads as a share of the
			// maximum.
			_mouseoverShadow.text = "HP:     !!!!!\nDAMAGE: !!!!!\nRANGE:  !!!!!\nSPEED:  !!!!!";
		}
		if(_buttonId == 1)
		{
			_mouseover.text = "HP:     !!\nDAMAGE: !!!\nRANGE:  !!!!\nSPEED:  !!!";
			_mouseoverShadow.text = "HP:     !!!!!\nDAMAGE: !!!!!\nRANGE:  !!!!!\nSPEED:  !!!!!";
		}
		if(_buttonId == 2)
		{
			_mouseover.text = "HP:     !!\nDAMAGE: !\nRANGE:  !!!\nSPEED:  !!!!\nHEALS ALLIES";
			_mouseoverShadow.text = "HP:     !!!!!\nDAMAGE: !!!!!\nRANGE:  !!!!!\nSPEED:  !!!!!\nHEALS ALLIES";
		}
		//if this button isn't chosen, give the icon a selected-like appearance
		if(_manager._produceUnit != _buttonId)
		{
			// Growing to 56 from the 48 used in ResetPosition makes the hovered icon look
			// selected.
			guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, -64f, 56f, 56f);
			//click to choose as selected
			if(Input.GetButtonDown("Select"))
			{
				//set the function on the manager
				SetProduceUnit();
			}
		}
	}
	//restore appearance and texts
	void OnMouseExit()
	{
		ResetPosition();
		_mouseover.text = string.Empty;
		_mouseoverShadow.text = string.Empty;
	}
	//put the button back to normal appearance
	void ResetPosition()
	{
		guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, -64f, 48f, 48f);
	}
	//set the unit type to build on the manager and move the select box to around self
	void SetProduceUnit()
	{
		_manager.SetProduceUnit(_buttonId);
		// The select box is 6 pixels further left, 6 lower and 12 larger than the 48-pixel icon,
		// so it frames it by 6 pixels on each side.
		GameObject.Find("IconSelect").guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x-6f, -70f, 60f, 60f);
		ResetPosition();
	}
}
