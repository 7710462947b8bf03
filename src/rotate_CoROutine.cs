/*
 * Moves the object along a curve that blends two smoothed lines, one from start to mid and one
 * from mid to end. t rises by a fifth per second, so both lines finish after five seconds.
 */
using UnityEngine;

[System.Serializable]
public class rotate_CoROutine : MonoBehaviour
{
		
	public Transform startspot; 
	public Transform midSpot;
	public Transform endspot;
	
	public float slerpTransistionSpeed;
	
	
	float t = 0.0f;
	
	float slerpWeight;

	Vector3 first;
	Vector3 second;
	
	public Vector3 sum;
		
	void Update ()
	{
		t += (Time.deltaTime / 5);
		
		// The blend starts at t 0.5. With slerpTransistionSpeed 2 it reaches 1 when t hits 1.
		slerpWeight = Mathf.Clamp((t - 0.5f) * slerpTransistionSpeed, 0.0f, 1.0f);
		
		first    = Vector3.Lerp(startspot.position, midSpot.position, Mathf.SmoothStep(0.0f,1.0f,t));
		second   = Vector3.Lerp(midSpot.position, endspot.position, Mathf.SmoothStep(0.0f,1.0f, t));
		sum      = Vector3.Slerp(first, second, slerpWeight);
		
		transform.position = sum;
	}
	
	void Main ()
	{
		first = midSpot.position;
	}
}
