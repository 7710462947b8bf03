/*
 * Applies the target frame rate set in the inspector when the object starts.
 */
using UnityEngine;

public class setFrameRate :  MonoBehaviour
{
	public int frameRateDesired;
	
	public void Start () 
	{	
		Application.targetFrameRate = frameRateDesired;

	}
	
	public void Main () {     
	}
	
}
