using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
	//destroys the object once its particle system has finished

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Needs a ParticleSystem on the same object.
		if(!gameObject.GetComponent<ParticleSystem>().isPlaying)
		{
			Destroy (gameObject);
		}
	}
}
