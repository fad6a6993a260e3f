/*
 * Building unit with fixed stats whose Attack spawns an Arrow aimed at its current target, passing
 * along its damage and itself as owner.
 */
using UnityEngine;

public class BaseNode : Unit
{
	public GameObject _projectile;
	
	public BaseNode()
	{
	}

	public override void Start ()
	{
		base.Start ();
		_maxHp = 140;
		_hp = _maxHp;
		_range = 3.5f;
		_attackDamage = 15;
		_attackTimerCooldown = 2f;
		_isBuilding = true;
	}

	public override void Update ()
	{
		base.Update ();
	}

	public override void Remove ()
	{
		_owner._buildings.Remove (this);
		base.Remove ();
	}

	public override void Attack ()
	{
		GameObject newProjectile = (GameObject)Instantiate(_projectile, transform.position, Quaternion.identity);
		Arrow ar = newProjectile.GetComponent<Arrow>();
		// The arrow arcs from this start point toward the target and deals damage only when it
		// collides with that target.
		ar._startPosition = transform.position;
		ar._target = _targetUnit;
		ar._owner = this;
		ar._damage = _attackDamage;
	}
}
