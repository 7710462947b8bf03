/*
 * Spawns trees and cobble pieces 100 units ahead of this object, each on its own counter advanced
 * in FixedUpdate. Trees alternate between the two sides of x 0 and get a random offset, Y rotation
 * and uniform scale. Cobble pieces always go at x 0.
 */
using UnityEngine;

[System.Serializable]
public class sceneManage : MonoBehaviour
{
	public float treeRandMax;
	
	public float treeRandDeadZone;
	
	public float treeScaleMin;
	
	public float treeScaleMax;
	
	public float TreeEmitFrequency;
	
	public float TreeEmitIncrement;
	
	public Transform treePrefab;
	
	private float TreePlacementMultiplier;
	
	private float treePlacement;
	
	private int TreeEmitCounter;
	
	private float treeRotation;
	
	private float treeScale;
	
	private Vector3 treeCustomPlacementVector;
	
	
	public float CobbleEmitFrequency;
	
	public float CobbleEmitIncrement;
	
	public Transform cobblePrefab;
	
	public Transform dirtPrefab;
	
	private int cobbleEmitCounter;
	
	private Vector3 cobbleCustomPlacementVector;
	
	void Awake () {
		Application.targetFrameRate = 45;
	}
	
	void FixedUpdate ()
	{
	
		if (TreeEmitCounter >= TreeEmitFrequency)
		{
			
			treePlacement = Random.Range(treeRandDeadZone, treeRandMax) * TreePlacementMultiplier;
			// Flipping the sign puts consecutive trees on opposite sides. Main sets the starting
			// sign to 1.
			TreePlacementMultiplier *= -1;
			
			// The int overload gives whole degrees from 0 to 359.
			treeRotation = Random.Range(0,360);
			
			treeScale = Random.Range(treeScaleMin, treeScaleMax);
			
			treeCustomPlacementVector.Set(treePlacement, 0, transform.position.z + 100);
			
			Transform treeClone;
			treeClone = (Transform)Instantiate(treePrefab, treeCustomPlacementVector, transform.rotation);
			
			treeClone.transform.Rotate(0,treeRotation,0);
			
			treeClone.transform.localScale = new Vector3 (treeScale,treeScale,treeScale);
			
			
			TreeEmitCounter = 0;
		}
	// The counter is an int, so each step adds only the truncated amount. For example, 0.02 s
	// times 100 times an increment of 1.5 adds 3. An amount below 1 leaves the counter unchanged.
	TreeEmitCounter = (int)(TreeEmitCounter + Time.deltaTime * 100 * TreeEmitIncrement);
	
	
		if (cobbleEmitCounter >= CobbleEmitFrequency)
		{
			
			
			cobbleCustomPlacementVector.Set(0, 0.1f, transform.position.z + 100);
			
			Transform cobbleClone;
			cobbleClone = (Transform)Instantiate(cobblePrefab, cobbleCustomPlacementVector, transform.rotation);
			
			// Turns each cobble piece a quarter turn about Y.
			cobbleClone.transform.Rotate(0,90,0);
			
			cobbleEmitCounter = 0;
		}
	cobbleEmitCounter = (int)(cobbleEmitCounter + Time.deltaTime * 100 * CobbleEmitIncrement);
	
	}
	
	void Main ()
	{
		TreeEmitCounter = 0;
		TreePlacementMultiplier = 1;
	}
}
