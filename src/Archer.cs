using UnityEngine;

public class Archer : MovingUnit
{
	public GameObject _projectile;

	/**** Override Functions ****/
	public override void Start()
	{
		base.Start();
		
		//Base class settings
		_moveSpeed = 3;
		_attackDamage = 15;
		_attackTimerCooldown = 2;
		_maxHp = 40;
		// Setting _hp after _maxHp starts the unit at full health; base.Start only looks up
		// scene objects, so the order with it doesn't matter.
		_hp = _maxHp;
		_range = 3.5F;
	}
	public override void Update()
	{
		base.Update();
	}
	
	/**** My Functions ****/
	public override void Attack()
	{
		// One projectile per attack; the Arrow component must exist on the prefab or the lines
		// below throw.
		GameObject go = (GameObject)Instantiate(_projectile, transform.position, Quaternion.identity);
		
		Arrow arrow = go.GetComponent<Arrow>();
		
		arrow._startPosition = transform.position;
		arrow._target = _targetUnit;
		arrow._owner = this;
		// Damage is copied when fired, so the arrow carries the value from launch time.
		arrow._damage = _attackDamage;
	}
}
