using UnityEngine;

/// <summary>
/// A player's main base; it has no attack of its own and produces units with a build timer.
/// </summary>
public class HomeBase : Unit
{
	//unit prefabs, index [0-2]
	public GameObject[] _pfUnits;
	private Pathing _pathing;
	
	public float[] _buildTimes;
	public string _buildPath;
	public int _builtType;
	public float _buildTimer;
	
	public AudioClip _startBuild;
	public AudioClip _finishedBuild;
	
	public Texture _buildBg;
	public Texture _buildFg;
	protected Rect _buildRect = new Rect(0, 0, 100, 20);

	public HomeBase ()
	{
	}

	public override void Start ()
	{
		base.Start ();
		//setup references
		_pathing = GameObject.Find("Pathing").GetComponent<Pathing>();
		//build time of each unit type
		_buildTimes = new float[]{2, 2, 2};
		//progress bar size
		_progressRect = new Rect(0, 0, 80, 15);
		//setup stats for a base, since the base has different stats, and therefore is handled a bit differently
		_maxHp = 500;
		_hp = _maxHp;
		//the base counts as a building
		_isBuilding = true;
	}

	/// <summary>
	/// base.Update is not called, so only the build countdown runs each frame.
	/// </summary>
	public override void Update ()
	{
		//countdown timer to spawn a unit
		if(_buildTimer > 0)
		{
			_buildTimer -= Time.deltaTime;
			//spawn a unit when the timer is done
			if(_buildTimer <= 0)
			{
				// Runs once per build: the timer crosses zero in one frame and is not counted
				// again until BuildUnit sets it.
				SpawnUnit(_builtType, _buildPath);
			}
		}
	}
	
	//called when the player presses a grid and a unit-build-function is called
	//param: index of unit type, indicating also build speed and the unit type [0-2]
	//param: the lane path to spawn to [left/middle/right]
	public void BuildUnit(int index, string path)
	{
		// The upper base spawns at the last tile of a lane and any other base at tile 0. A request
		// is dropped, not queued, when paused, out of slots, already building or the spawn tile is
		// taken.
		int gridIndex = 0;
		//if this base is the upper base, the default index is 0, but for a unit to be spawned, we have to change this to the list's last index
		if(GameObject.Find("BaseUpper").GetComponent<HomeBase>() == this)
		{
			gridIndex = _pathing._paths[path].Count-1;
		}
		//build only if the game is not paused, the owner has free unit slots, no build is running and the first grid is free
		if(!_manager._paused && _owner._spawnedUnits < _owner._spawnedUnitsMax && _buildTimer <= 0 && _pathing._paths[path][gridIndex]._occupant == null)
		{
			//path is left, middle or right
			_buildPath = path;
			//type is the index and match to the right unit prefab 
			_builtType = index;
			//move timer to the array value of [index] where index is the unit type to build
			_buildTimer = _buildTimes[index];
			//if the current player is this base's owner, audio click to indicate the build starts
			if(_owner._index == _manager._currentPlayer)
			{
				gameObject.audio.PlayOneShot(_startBuild);
			}
		}
	}
	
	//called when health is 0 or less
	public override void Remove()
	{
		//if the current player is this base's owner, lost, otherwise win
		if(_owner._index == _manager._currentPlayer)
		{
			// The outcome is judged from the current player's side: losing one's own base is a
			// loss, any other base a win.
			_manager.Lost();
		}
		else
		{
			_manager.Win();
		}
		//spawn explosion particle system and play the destroy sound at self
		Instantiate(_destroyFx, transform.position, Quaternion.identity);
		AudioSource.PlayClipAtPoint(_destroySfx, transform.position) ;
		//remove self from the owner's buildings and destroy the object
		_owner._buildings.Remove(this);
		Destroy(this.gameObject);
	}
	
	//spawn a unit of the player on the first grid of the path
	void SpawnUnit(int index, string path)
	{
		//find out the grid the unit is spawned to
		int gridIndex = 0;
		if(GameObject.Find("BaseUpper").GetComponent<HomeBase>() == this)
		{
			gridIndex = _pathing._paths[path].Count-1;
		}
		//if this base's owner is the current player, play finished click sound
		if(_owner._index == _manager._currentPlayer)
		{
			gameObject.audio.PlayOneShot(_finishedBuild);
		}
		//set unit spawn position based on gridIndex
		Vector3 spawnPosition = _pathing._paths[path][gridIndex].transform.position;
		//make the unit face away from the base
		Vector3 spawnDirection = new Vector3(spawnPosition.x, transform.position.y, spawnPosition.z) - transform.position;
		// Facing is measured at the base's own height, so the unit only turns around the vertical
		// axis.
		Quaternion spawnRotation = Quaternion.LookRotation(spawnDirection, Vector3.up);
		//instantiate the unit
		GameObject newUnit = (GameObject)Instantiate(_pfUnits[index], spawnPosition, spawnRotation);
		//reference to unit script
		MovingUnit mUnit = newUnit.GetComponent<MovingUnit>();
		//set target to the node
		mUnit.SetTargetGrid(_pathing._paths[path][gridIndex]);
		//owner is this base's owner
		mUnit._owner = _owner;
		//path is the assigned path [left--right]
		mUnit._path = path;
		//each player's units get the team tint of their type
		if(_owner._index == 0)
		{
			// The colour arrays need an entry for every unit type, indexed by the same 0-2 type.
			mUnit.renderer.material.color = _manager._teamColors0[index];
		}
		else
		{
			mUnit.renderer.material.color = _manager._teamColors1[index];
		}
		//units spawned at the end of the path walk it in reverse direction
		if(gridIndex > 0)
		{
			// Spawning at the last tile means walking toward index 0, so Grid.NextGrid steps by
			// -1.
			mUnit._inverseDirection = true;
		}
		//count a unit spawned (in gameplay, only this function can add a unit)
		_owner.UnitSpawned();
		//add the unit to the owners list
		_owner._units.Add(mUnit);
	}
	
	//timer progress bar
	public override void OnGUI()
	{
		// The progress bar is only drawn for the current player's own base while a build is
		// running.
		base.OnGUI();
		//if there is an owner set, and the current player is the owner
		if(_owner != null && _manager != null && _buildTimer > 0 && _owner._index == _manager._currentPlayer)
		{
			//fraction of the build time left
			float percentage = _buildTimer / _buildTimes[_builtType];
			// percentage is the fraction of time left, so the bar shrinks: 1.5 s left of 2 s draws
			// 75 of 100 pixels. GUI y runs downward, hence Screen.height - pos.y.
			Vector3 pos = Camera.mainCamera.WorldToScreenPoint(transform.position);
			//box constraints
			pos = new Vector3(Mathf.Clamp(pos.x, 0+_buildRect.width/2, Screen.width-_buildRect.width/2),
				Mathf.Clamp(pos.y+50, 0+_buildRect.height+5, Screen.height-_buildRect.height/2+5), 0);
			//background/shadow box
			GUI.DrawTexture(new Rect(
				pos.x - _buildRect.width /2 - 5, Screen.height - pos.y - 5, 
				_buildRect.width + 10, _buildRect.height + 10), _buildBg);
			//foreground bar, scaled by the fraction of build time left
			GUI.DrawTexture(new Rect(
				pos.x - _buildRect.width / 2, Screen.height - pos.y, 
				_buildRect.width*percentage, _buildRect.height), _buildFg);
		}
	}
}
