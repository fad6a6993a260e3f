using UnityEngine;

/// <summary>
/// A unit that walks its lane tile by tile and fights the target it finds; players can stop and
/// restart it.
/// </summary>
public class MovingUnit : Unit
{
	[HideInInspector]
	public Grid _targetGrid;
	[HideInInspector]
	public Grid _queuedGrid;
	[HideInInspector]
	public bool _inverseDirection;
	public bool _preventMove;
	public bool _playerPausedMove;
	public bool _unspawning;
	protected float _moveSpeed = 3f;
	private GUIText _mouseover;
	private GUIText _mouseoverShadow;
	//icon shown when the unit is stopped
	public Texture2D _stoppedTex;

	public MovingUnit ()
	{
	}
	
	public override void Start()
	{
		base.Start();
		_mouseover = GameObject.Find("MouseOverText").GetComponent<GUIText>();
		_mouseoverShadow = GameObject.Find("MouseOverTextShadow").GetComponent<GUIText>();
	}
	
	/// <summary>
	/// base.Update is not called; while paused or unspawning the unit neither looks for targets,
	/// moves nor attacks.
	/// </summary>
	public override void Update()
	{
		if(!_manager._paused && !_unspawning)
		{
			LookForTarget();
			Move();
			if(_targetGrid != null)
			{
				// AttackTimer reads _targetGrid._entered, so it only runs once a grid is set.
				AttackTimer();
			}
		}
	}
	//counts down and attacks the target unit once this unit has entered its grid
	protected override void AttackTimer()
	{
		if(_attackTimer > 0)
		{
			_attackTimer -= Time.deltaTime;
		}
		// Attacks only after arriving on its tile, so units do not shoot while walking.
		if(_targetUnit != null && _targetGrid._entered && _attackTimer <= 0)
		{
			Attack();
			// The cooldown is only reset on an attack, so the first shot at a new target fires at
			// once.
			_attackTimer = _attackTimerCooldown;
		}
	}
	
	//set/change the grid of this unit
	public void SetTargetGrid(Grid grid)
	{
		//release old grid
		if(_targetGrid != null)
		{
			// Release also clears _entered, so the unit must reach the new tile before it can
			// attack or move on.
			_targetGrid.Release();
		}
		//target new grid
		_targetGrid = grid;
		//mark new grid occupied
		_targetGrid.Occupy(this);
	}
	
	void Move()
	{
		if(!_preventMove && _targetGrid != null)
		{
			//take the next grid, only if the player hasn't stopped the unit
			if(!_playerPausedMove)
			{
				//pathfinding takes place in this Grid script
				_targetGrid.NextGrid(this, _inverseDirection);
			}
			//distance to the target grid on the ground plane
			float distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(_targetGrid.transform.position.x, _targetGrid.transform.position.z));
			// 0.1 is the arrival tolerance on the ground plane; within it the unit counts as
			// standing on the tile.
			if(distance > 0.1f)
			{
				//target position at the unit's own height
				Vector3 targetPos = new Vector3(_targetGrid.transform.position.x, transform.position.y, _targetGrid.transform.position.z);
				//take the direction it's headed
				Quaternion targetRotation = Quaternion.LookRotation(targetPos-transform.position, Vector3.up);
				//turn the unit towards the target
				transform.rotation = targetRotation;
				//move with the move speed when the distance is less than the move speed
				if(distance < _moveSpeed)
				{
					// Within _moveSpeed units the speed is _moveSpeed per second; further away it
					// equals the distance, e.g. 6 per second when 6 away.
					transform.Translate(Vector3.forward * Time.deltaTime * _moveSpeed);
				}
				//otherwise move with a speed of the distance left
				else
				{
					transform.Translate(Vector3.forward * Time.deltaTime * distance);
				}
			}
			//unit has reached the grid
			else
			{
				//mark that the unit has entered the grid (True)
				_targetGrid._entered = true;
			}
		}
	}
	//called by another unit
	public override void TakeDamage(int damage, Unit attacker)
	{
		// _unspawning stops a second Remove when further hits land after hp has reached 0.
		_hp -= damage;
		//spawn damage particle system
		Instantiate(_damageFx, transform.position, Quaternion.identity);
		//play damage sound effect
		AudioSource.PlayClipAtPoint(_damageSfx, transform.position) ;
		//check if the unit is dead and not already in unspawning process (removing from the scene)
		if(_hp <= 0 && !_unspawning)
		{
			//set a bool yes unspawning status
			_unspawning = true;
			//Release the grid currently occupying
			_targetGrid.Release();
			//call dying function with particle fx and owner handling
			Remove();
		}
	}
	
	public override void Remove ()
	{
		// The slot count only drops here, so every spawned unit must end through Remove exactly
		// once.
		_owner._units.Remove(this);
		_owner.UnitUnspawned();
		
		base.Remove ();
	}

	/// <summary>
	/// Only the owner's units can be toggled; the text names what the next click will do.
	/// </summary>
	private void OnMouseOver()
	{
		//if the owner of the unit is yourself (current player id)
		if(_owner._index == _manager._currentPlayer)
		{
			//clicking toggles stopping this unit
			if(Input.GetButtonDown("Select"))
			{
				if(_playerPausedMove)
				{
					_playerPausedMove = false;
				}
				else
				{
					_playerPausedMove = true;
				}
			}
			//move text to where the unit is
			Vector3 screenPos = Camera.mainCamera.WorldToViewportPoint(transform.position);
			_mouseover.guiText.transform.position = new Vector3(screenPos.x, screenPos.y, 99f);
			_mouseoverShadow.guiText.transform.position = new Vector3(screenPos.x, screenPos.y, 98f);
			//align texts
			_mouseover.anchor = TextAnchor.LowerLeft;
			_mouseoverShadow.anchor = TextAnchor.LowerLeft;
			//display texts as movement is unit is/isn't suspended
			if(_playerPausedMove)
			{
				_mouseover.text = "MOVE";
				_mouseoverShadow.text = "MOVE";
			}
			else
			{
				_mouseover.text = "STOP";
				_mouseoverShadow.text = "STOP";
			}
		}	
	}
	//clear texts
	void OnMouseExit()
	{
		_mouseover.text = string.Empty;
		_mouseoverShadow.text = string.Empty;
	}
	
	public override void OnGUI ()
	{
		base.OnGUI ();
		//unit suspended, display an icon
		if(_playerPausedMove)
		{
			Vector3 pos = Camera.mainCamera.WorldToScreenPoint(transform.position);
			// The 16-pixel icon is centred horizontally, its top 8 pixels below the unit's screen
			// point.
			GUI.DrawTexture(new Rect(pos.x - 8, Screen.height - pos.y + 8, 16, 16), _stoppedTex);
		}
	}
}
