/*
 * Slides the object along world negative Z at cobbleSpeed units per second and destroys it once z
 * is -7 or less.
 */
using UnityEngine;

[System.Serializable]
public class cobbleMove : MonoBehaviour
{
	public float cobbleSpeed;
	
	public float newLocation;

	void Update ()
	{
		newLocation = cobbleSpeed * Time.deltaTime;
		transform.Translate(Vector3.forward * (newLocation * -1), Space.World);
		
		if (transform.position.z <= -7)
			Destroy(gameObject);
	}
	
	void Main ()
	{
	
	}
}
