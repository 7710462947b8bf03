/*
 * Asks for 60 frames per second. On each fixed step it spins the object about its up, forward and
 * right axes, each at rotateSpeed degrees per second of fixed time.
 */
using UnityEngine;

[System.Serializable]
public class lightRotator : MonoBehaviour
{
	public float rotateSpeed;
	
	void Awake () {
		Application.targetFrameRate = 60;
	}
	
	void FixedUpdate ()
	{

		transform.Rotate(Vector3.up      * (Time.deltaTime * rotateSpeed) );
		transform.Rotate(Vector3.forward * (Time.deltaTime * rotateSpeed) );
		transform.Rotate(Vector3.right   * (Time.deltaTime * rotateSpeed) );
		
	}
	
	void Main ()
	{
	
	}
}
