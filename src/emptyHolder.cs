/*
 * Holds the shared list of free grid positions used by cube_FamilyManager_Rev3.
 */
using UnityEngine;
using System.Collections.Generic;

public class emptyHolder :  MonoBehaviour
{
	public List<Vector3> empties_CheckedOut  = new List<Vector3>();
	private float counter ;
	public float counterLimit ;
	public void Main () {     
	}
	
}
