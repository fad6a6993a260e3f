using UnityEngine;
using System.Collections.Generic;

//player data keeper, a player object is instantiated in the Manager for both players' existence 
public class Player {
	//nodes left
	public int _nodesLeft = 4;
	//the player's base
	public HomeBase _base;
	//lists for checking players' status on the table
	public List<Unit> _units;
	public List<Unit> _buildings;
	//player 0 or 1
	public int _index;
	//counter for gameplay of the player's units on the table
	public int _spawnedUnits;
	//how many units per player can there be
	public int _spawnedUnitsMax = 12;
	//same as in game manager
	public Manager _manager;
	//slot GUI text (e.g. 3/12) 
	public GUIText _slots;
	
	//constructor
	public Player()
	{
		//setup references, same as in other scripts
		_manager = GameObject.Find("Manager").GetComponent<Manager>();
		//find GUI text for updating..
		_slots = GameObject.Find("SlotText").GetComponent<GUIText>();
		//show the initial slot text
		UpdateSlotText();
	}

	//from unit and spawning process, maintains player's status text
	public void UnitUnspawned()
	{
		// Not clamped; the count stays right only if each spawned unit is removed exactly once.
		_spawnedUnits--;
		UpdateSlotText();
	}
	
	//from unit and spawning process, maintains player's status text
	public void UnitSpawned()
	{
		_spawnedUnits++;
		UpdateSlotText();
	}
	
	//only relevant if this player is the current player id
	void UpdateSlotText()
	{
		if(_index == _manager._currentPlayer)
		{
			// Only the current player's count is written, since both players share the one
			// SlotText.
			_slots.text = _spawnedUnits.ToString() + "/" + _spawnedUnitsMax.ToString();
		}
	}
}
