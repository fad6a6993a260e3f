using UnityEngine;

public class Unit : MonoBehaviour
{
	[HideInInspector]
	public Player _owner;
	
	//----------------
	
	public GameObject _destroyFx;
	
	public AudioClip _destroySfx;
	
	protected Manager _manager;
	
	//PROPERTIES
	[HideInInspector]
	public int _hp = 10;
	[HideInInspector]
	public int _maxHp = 10;
	
	//Values of which this character can attack
	public string _path = string.Empty;
	

	
	//Attack target
	[HideInInspector]
	public Unit _targetUnit;
	
	//Range value
	protected float _range = 1;
	
	//Range deviation
	protected float _rangeNoise = 0.5F;
	
	//Attack cooldown, attack timer and damage
	protected float _attackTimerCooldown;
	protected float _attackTimer;
	protected int _attackDamage;
	
	//Check if attacking enemy
	protected bool _isAttacking;
	
	//Damage FX GameObject
	public GameObject _damageFx;
	
	public AudioClip _damageSfx;
	
	//Marks this unit as a building
	public bool _isBuilding;
	
	//Light-weight hacky progressbar Texture
	public Texture _progressBg;
	public Texture _progressFg;
	protected Rect _progressRect = new Rect(0, 0, 15, 2);
	
	/**** My Functions ****/
	
	public virtual void Start()
	{
		//Get master manager
		_manager = GameObject.Find("Manager").GetComponent<Manager>();
	}
	
	public virtual void Update ()
	{
		//Pause flag, nothing moves but fx and particles
		if(!_manager._paused)
		{
			//Look for targets
			LookForTarget();
			
			//Attack timer
			AttackTimer();
		}
	}
	
	//Receive damage
	public virtual void TakeDamage(int damage, Unit attacker)
	{
		//Add some damage fx!
		Instantiate(_damageFx, transform.position, Quaternion.identity);
		// Damage fx and sound play even on the killing hit, before Remove.
		gameObject.audio.PlayOneShot(_damageSfx);
		
		//Decrease HP
		_hp -= damage;
		// Removal happens at zero or below, so overkill damage is fine.
		if(_hp <= 0)
			Remove();
		
		
	}
	
	protected virtual void LookForTarget ()
	{
		//This is a combat or defense unit, look for combat units in general and buildings
		_targetUnit = null;
		// Every non-owner player is searched; a later player's search starts from a null target
		// again only in the branch below, so the last enemy player searched with a match wins.
		for(int i = 0; i < _manager._playerCount; i++)
		{
			if(i != _owner._index)
			{
				//Different players, find valid targets on enemy side
				LookInList(_manager._players[i]._units, true);
				
				//We didn't find any units that match the path, so let's look for buildings that don't match the path
				if(_targetUnit == null)
				{
					// Buildings are only considered when no path-matching enemy unit is in reach.
					LookInList(_manager._players[i]._buildings, false);
				}
			}
		}
	}
	
	protected virtual void LookInList(System.Collections.Generic.List<Unit> units, bool matchPath)
	{
		//This for normal combat and defence units
		
		//Look for combat units in general and buildings
		float closestStep = 9999;
		foreach(Unit unit in units)
		{  
			// A building attacker ignores path matching and can hit units on any path.
			if(unit._path == _path || !matchPath || _isBuilding)
			{
				float dist = Vector3.Distance(unit.transform.position, transform.position);
				float attackRange = _range;
				
				//Buildings are slightly favored
				if(unit._isBuilding && unit.GetComponent<HomeBase>() && _range < 2)
				{
					attackRange += 1.5F;
				}
				
				//This unit is in range
				if(dist <= attackRange*2 + _rangeNoise && dist < closestStep)
				{
					_targetUnit = unit;
					
					closestStep = dist;
				}
			}
		}
	}
	
	//--------------------
	
	protected virtual void AttackTimer()
	{
		if(_targetUnit != null)
		{
			// The timer only counts down while there is a target, and starts at 0 so the first
			// attack fires on the first frame with a target.
			_attackTimer -= Time.deltaTime;
			
			
			//This unit has a target, wait for timer, great for optimization
			if(_attackTimer <= 0)
			{
				Attack();
				
				//Reset attack timer
				_attackTimer = _attackTimerCooldown;
			}
		}
	}
	public virtual void Attack()
	{
	}

	//Remove unit
	public virtual void Remove()
	{
		
		AudioSource.PlayClipAtPoint(_destroySfx, transform.position);
		Destroy(gameObject);
	}
	
	//Progress bar
	public virtual void OnGUI()
	{
		if (_owner != null && _manager != null)
		{
			//Get percentage
			float percentage = (float)_hp / _maxHp;
			
			//Get screen position
			Vector3 pos = Camera.mainCamera.WorldToScreenPoint(transform.position);
			
			//Draw border
			GUI.DrawTexture(new Rect(pos.x - 2 - _progressRect.width/2, Screen.height - pos.y - 2, _progressRect.width + 4, _progressRect.height + 4), _progressBg);	
			
			//Draw percentage
			GUI.DrawTexture(new Rect(pos.x - _progressRect.width/2, Screen.height - pos.y, _progressRect.width * percentage, _progressRect.height), _progressFg);	
		}
	}
}
