/*
 * Slides the object along world negative Z at treeSpeed units per second and destroys it once z is
 * -7 or less.
 */
using UnityEngine;

[System.Serializable]
public class treeMove : MonoBehaviour
{
	public float treeSpeed;
	
	public float newLocation;

	void Update ()
	{
		newLocation = treeSpeed * Time.deltaTime;
		transform.Translate(Vector3.forward * (newLocation * -1), Space.World);
		
		if (transform.position.z <= -7)
			Destroy(gameObject);
	}
	
	void Main ()
	{
	
	}
}
