/*
 * Main arms this object. While it is armed, a press of P logs the world position and Y angle,
 * spawns nextPiece at this position and rotation, and disarms it, so each arming gives one spawn.
 */
using UnityEngine;

[System.Serializable]
public class asd : MonoBehaviour
{
	
	public Transform nextPiece;
		
	private int doIt = 0;
		
	private Transform myTrans;
	
	private Transform myParent;
	
	private Vector3 tempPlacementVector;
		
	void Start ()
	{
		myTrans = transform;
		myParent = transform.root;
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.P) && doIt == 1)
		{
			
			Debug.Log ("My world position = "+myTrans.position);
			print (transform.eulerAngles.y);
			
			
			doIt = 0;
			Instantiate(nextPiece,myTrans.position,myTrans.rotation);
			
		}
	}
	
	void Main ()
	{
		doIt = 1;
	}
}
