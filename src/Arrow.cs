using UnityEngine;

/// <summary>
/// Flies an arc from _startPosition to the target in 1/_speedMultiplier seconds, 1 s here.
/// </summary>
public class Arrow : ProjectileBase
{
	//last known position of the target
	private Vector3 _lastPosition;
	[HideInInspector]
	public Vector3 _startPosition;
	private float _arrowTimer;

	// Use this for initialization
	void Start ()
	{
		_speedMultiplier = 1f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 targetPos;
		//if there is a target, go towards that target
		if(_target)
		{
			targetPos = _target.transform.position;
			// Keeping the last position lets the arrow finish its arc if the target is destroyed
			// mid-flight.
			_lastPosition = targetPos;
		}
		//continue the attack to latest known position
		else
		{
			targetPos = _lastPosition;
		}
		//advance the flight timer
		_arrowTimer += Time.deltaTime * _speedMultiplier;
		//middle position between start and target
		Vector3 middleAdjust = (_startPosition + targetPos) * 0.5f;
		//lower the middle by 1f on y axis, so the arc goes above it
		middleAdjust -= new Vector3(0, 1, 0);
		//positions relative to the middle
		Vector3 startRelativeMiddle = _startPosition - middleAdjust;
		Vector3 targetRelativeMiddle = targetPos - middleAdjust;
		//set position along the arc by arrowTimer in the range of [0, 1]
		transform.position = Vector3.Slerp(startRelativeMiddle, targetRelativeMiddle, _arrowTimer);
		transform.position += middleAdjust;
		//when the arc is done, destroy self
		if(_arrowTimer >= 1)
		{
			// An arrow that ends its arc without touching the target's collider deals no damage.
			Destroy(this.gameObject);
		}
	}
	//only hits when target is inside the bounds of this collider
	void OnTriggerEnter(Collider other)
	{
		// Only the assigned target takes damage; other colliders are passed through.
		if(other != null && _target != null && other.gameObject == _target.gameObject)
		{
			//damage the target and destroy this projectile
			_target.TakeDamage(_damage, _owner);
			Destroy(this.gameObject);
		}
	} 
}
