using UnityEngine;

public class Warrior : MovingUnit
{
	//Melee properties
	private float _hitTimer;
	private bool _hit;
	private bool _hitSwitch; //In and out flag
	private Vector3 startPos;
	private Vector3 endPos;
	
	/**** Override Functions ****/
	public override void Start()
	{
		base.Start();
		
		//Base class settings
		_moveSpeed = 2;
		_attackDamage = 5;
		_attackTimerCooldown = 3;
		_maxHp = 120;
		_hp = _maxHp;
		_range = 1.5F;
	}
	public override void Update()
	{
		base.Update();
		
		//Display attacking with timing
		if(_hit)
		{
			//Increase timer
			if(!_hitSwitch)
			{
				_hitTimer += Time.deltaTime;
			}
			//Decrease timer
			else
			{
				_hitTimer -= Time.deltaTime;
			}
			// Slerp moves toward the target and back; the timer never exceeds about 0.4 plus a
			// frame, so the lunge stops partway.
			transform.position = Vector3.Slerp(startPos, endPos, _hitTimer);
			
			
			
			//Flip switch
			if(_hitTimer >= 0.4F && !_hitSwitch)
			{
				//Apply damage
				if(_targetUnit != null)
				{
					_targetUnit.TakeDamage(_attackDamage, this);
				}
					
				//Flip hit "switch"
				_hitSwitch = true;
			}
			
			//When the switch is true, and timer is 0 or below
			else if(_hitSwitch && _hitTimer <= 0)
			{
				//Reset
				transform.position = Vector3.Slerp(startPos, endPos, 0);
				_hit = false;
				_hitTimer = 0;
				_hitSwitch = false;
				
				
			}
		}
		
		//Flip end position check
		else if(_preventMove)
		{
			// Movement is released one frame after the lunge ends.
			_preventMove = false;
		}
	}
	
	//Melee attack scheme
	public override void Attack()
	{
		_hit = true;
		_preventMove = true;
		startPos = transform.position;
		// Assumes a target; the base timer only calls Attack when one is set.
		endPos = _targetUnit.transform.position;
		
	}
}
