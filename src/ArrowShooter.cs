using UnityEngine;

public class ArrowShooter : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
}
