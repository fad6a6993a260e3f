using UnityEngine;

/// <summary>
/// One tile of a lane; _index is its position in Pathing._paths[_path].
/// </summary>
public class Grid : MonoBehaviour
{
	//own list/path, e.g left
	public string _path;
	//index in the path list
	public int _index;
	//reference to unit that is entering or standing on the grid
	public MovingUnit _occupant;
	//local references
	private Manager _manager;
	private Pathing _pathing;
	//has the unit stepped on the grid
	public bool _entered;
	//GUI texts handles for 'mouseover' text description of this grid
	private GUIText _mouseover;
	private GUIText _mouseoverShadow;
	//material for the bases on the end of the grids
	public Material _homeMat;
	
	void Start()
	{
		//setup references
		_manager = GameObject.Find("Manager").GetComponent<Manager>();
		_pathing = GameObject.Find("Pathing").GetComponent<Pathing>();
		//link to GUI texts
		_mouseover = GameObject.Find("MouseOverText").GetComponent<GUIText>();
		_mouseoverShadow = GameObject.Find("MouseOverTextShadow").GetComponent<GUIText>();
	}
	
	void Update()
	{
		
	}
	void OnMouseOver()
	{
		if(!GUIOver.isOver)
		{
			//if the player clicks the grid, produce the currently selected unit to this grid's path
			if(Input.GetButtonDown("Select"))
			{
				// Always builds for the current player; HomeBase picks which end of the lane the
				// unit spawns on.
				_manager._players[_manager._currentPlayer]._base.BuildUnit(_manager._produceUnit, _path);
			}
			//activate the particle system of every grid on this path to show the lane
			foreach(Grid g in _pathing._paths[_path])
			{
				g.GetComponent<ParticleSystem>().Play();
			}
			//move the mouse text to where the mouse is
			Vector3 screenPos = Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition);
			_mouseover.guiText.transform.position = new Vector3(screenPos.x, screenPos.y, 99f);
			_mouseoverShadow.guiText.transform.position = new Vector3(screenPos.x, screenPos.y, 98f);
			//align the text
			_mouseover.anchor = TextAnchor.LowerLeft;
			_mouseoverShadow.anchor = TextAnchor.LowerLeft;
			//if the player has less units spawned than the maximum, the default text is build unit
			if(_manager._players[_manager._currentPlayer]._spawnedUnits < _manager._players[_manager._currentPlayer]._spawnedUnitsMax)
			{
				_mouseover.text = "BUILD UNIT";
				_mouseoverShadow.text = "BUILD UNIT";
			}
			//if not, tell the player that they cannot build more units to the field, so they know why they can't build
			else
			{
				_mouseover.text = "NO UNIT SLOTS";
				_mouseoverShadow.text = "NO UNIT SLOTS";
			}
		}
		else
		{
			// While a GUI element is hovered, the lane highlight and text are cleared as if the
			// mouse had left.
			OnMouseExit();
		}
	}
	//restore appearance and texts
	void OnMouseExit()
	{
		foreach(Grid g in _pathing._paths[_path])
		{
			g.GetComponent<ParticleSystem>().Stop();
			g.GetComponent<ParticleSystem>().Clear();
		}
		//don't display texts
		_mouseover.text = string.Empty;
		_mouseoverShadow.text = string.Empty;
	}
	//called by a unit being on this grid, to handle the next grid to move on
	public void NextGrid(MovingUnit unit, bool inverseDirection)
	{
		//allow only a unit that has entered this grid and has no target to attack
		if(_entered && unit._targetUnit == null)
		{
			int increment = 1;
			if(inverseDirection)
			{
				increment = -1;
			}
			//don't allow passing next grids that are occupied and don't move onto the grids of the bases at the ends of the list
			if((_index+increment >= 1) && (_index+increment < (_pathing._paths[_path].Count-1)) 
				&& (_pathing._paths[_path][_index+increment]._occupant == null))
			{
				// SetTargetGrid releases this tile and occupies the next one, so the unit claims
				// it before arriving.
				unit.SetTargetGrid(_pathing._paths[_path][_index+increment]);
			}
		}
	}
	//make this grid not occupied/entered for others
	public void Release()
	{
		_occupant = null;
		// Clearing _entered too means the next occupant must arrive before it can move on or
		// attack.
		_entered = false;
	}
	//mark this grid occupied by this unit
	public void Occupy(MovingUnit occupant)
	{
		_occupant = occupant;
	}
	//called by the pathing, to give the grids at the bases on the end of the path a different material
	public void SetHomeMat()
	{
		renderer.material = _homeMat;
	}
}
