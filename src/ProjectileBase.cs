using UnityEngine;

/// <summary>
/// Fields are filled by the shooter right after Instantiate; subclasses set _speedMultiplier.
/// </summary>
public class ProjectileBase : MonoBehaviour {
	//target to move to/damage
	[HideInInspector]
	public Unit _target;
	//who instantiated it
	[HideInInspector]
	public Unit _owner;
	//damaging info, used in the units
	[HideInInspector]
	public int _damage;
	//speed of attack
	protected float _speedMultiplier;
	//special effects for attack types
	public GameObject _damageFx;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
