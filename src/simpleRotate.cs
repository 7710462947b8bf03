/*
 * rotateSpeed is in turns per second, so a value of 0.5 spins the object 180 degrees each second.
 */
using UnityEngine;

[System.Serializable]
public class simpleRotate : MonoBehaviour
{
	public float rotateSpeed;

	void Update ()
	{
		transform.Rotate(Vector3.up      * (Time.deltaTime * 360 * rotateSpeed) );
	}
	
	void Main ()
	{
	
	}
}
