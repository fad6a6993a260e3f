using UnityEngine;

public class Healer : MovingUnit
{
	public GameObject _healFx;
	public GameObject _healDmgFx;
	
	public AudioClip _healSfx;
	
	protected int _mana;
	protected int _maxMana;
	protected int _healAmount;
	
	public Texture _manaBg;
	public Texture _manaFg;
	
	protected Rect _manaRect = new Rect(0, 0, 10, 2);
	

	
	/**** Override Functions ****/
	public override void Start()
	{
		base.Start();
		
		//Base class settings
		_moveSpeed = 4;
		_attackDamage = 5;
		_healAmount = 20;
		_attackTimerCooldown = 2;
		_maxHp = 40;
		_hp = _maxHp;
		_range = 2.5F;
		_maxMana = 10;
		_mana  = _maxMana;
	}
	public override void Update()
	{
		base.Update();
	}
	
	/**** My Functions ****/
	public override void Attack()
	{		
		// The base timer only calls Attack with a target, but the target can be destroyed between
		// lookup and this call.
		if(_targetUnit != null)
		{
			//We found friendlies and we got enough mana!
			if(_mana >= 2 && _targetUnit._owner == _owner)
			{
				audio.PlayOneShot(_healSfx);
			
				_mana -= 2;
				// The clamp caps the heal at the missing health, e.g. hp 30 of 40 with heal 20
				// adds only 10.
				_targetUnit._hp += Mathf.Clamp(_healAmount, 0, _targetUnit._maxHp - _targetUnit._hp);
				
				//Spawn heal fx
				Instantiate(_healFx, _targetUnit.transform.position, Quaternion.identity);
				Instantiate(_healFx, transform.position, Quaternion.identity);
			}
			
			//Damage
			else if(_targetUnit._owner != _owner)
			{
				//Spawn heal damage fx
				Instantiate(_healDmgFx, _targetUnit.transform.position, Quaternion.identity);
				Instantiate(_healDmgFx, transform.position, Quaternion.identity);
				
				_targetUnit.TakeDamage(_attackDamage, this);
			}
		}
	}
	
	//This unit has special ability to find friendlies
	protected override void LookForTarget()
	{
		
		//This unit is a healer, look for units who need healing
		_targetUnit = null;
		// Below 2 mana no allies are searched, so the healer falls back to attacking enemies.
		if(_mana >= 2)
		{
			for(int i = 0; i < _manager._playerCount; i++)
			{
				if(i == _owner._index)
				{
					// Only the healer's own player's units are searched, and only on its own path.
					LookInHealList(_manager._players[i]._units, true);
				}
			}
		}
		
		if(_targetUnit == null)
		{
			//We don't need to heal anything with our own units, so look for combat units and buildings
			base.LookForTarget();
		}
		
	}
	
	//This healer version of LookInList tracks the unit with the least amount of health
	protected void LookInHealList(System.Collections.Generic.List<Unit> units, bool matchPath)
	{
		// Tracks the lowest hp seen so far, so the most wounded ally in reach wins; ties keep the
		// first found.
		int lowestHp = 9999;
		foreach(Unit unit in units)
		{
			if(unit._path == _path || !matchPath)
			{
				float dist = Vector3.Distance(unit.transform.position, transform.position);
				
				// Full-health allies never qualify; reach is twice the range plus noise, e.g.
				// 2.5*2+0.5 = 5.5.
				if(dist <= _range*2 + _rangeNoise && unit._hp < unit._maxHp && unit._hp < lowestHp)
				{
					_targetUnit = unit;
					lowestHp = unit._hp;
				}
			}
		}
	
	}
	
	public override void OnGUI()
	{
		base.OnGUI();
		
		// Mana bar is drawn 10 pixels below the health bar drawn by base.OnGUI.
		if (_owner != null && _manager != null)
		{
			//Get percentage
			float percentage = (float)_mana / _maxMana;
			
			//Get screen position
			Vector3 pos = Camera.mainCamera.WorldToScreenPoint(transform.position);
			
			//Draw border
			GUI.DrawTexture(new Rect(pos.x - 2 - _manaRect.width/2, Screen.height - pos.y - 2 + 10, _manaRect.width + 4, _manaRect.height + 4), _manaBg);	
			
			//Draw percentage
			GUI.DrawTexture(new Rect(pos.x - _manaRect.width/2, Screen.height - pos.y + 10, _manaRect.width * percentage, _manaRect.height), _manaFg);	
		}
	}
}
