/*
 * Each frame turns the object around the vertical axis through the world origin by zero degrees.
 */
using UnityEngine;

[System.Serializable]
public class worldNullScript : MonoBehaviour
{
			
	void Start ()
	{

	}
	
	void Update ()
	{
	
		transform.RotateAround(Vector3.zero,Vector3.up,0*Time.deltaTime);

	}
	
	void Main ()
	{
		
	}
}
