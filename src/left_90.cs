/*
 * Drives one track piece. Each frame it moves its parent backward. Once t reaches spawnNextTimer,
 * it spawns one randomly chosen next piece at the front_Point child and puts that piece under
 * worldNull. After lifeTimer seconds it destroys itself.
 */
using UnityEngine;


[System.Serializable]
public class left_90 : MonoBehaviour
{
	public float moveSpeed;
	private float newLocation;
	public float lifeTimer;
	private float t;
	public float spawnNextTimer;
	public Transform worldNull;
	public Transform[] availableNext = new Transform[5];
	
	private Transform nextChosen;
	
	private Transform frontSnapPoint;
	
	private Transform topNode;
	
	private Transform busyNode;
	
	private int canIhaveKids = 1;
	
	void Start ()
	{
		topNode = transform.parent;
		Debug.Log(topNode);
		busyNode = (Transform)GetComponentsInChildren(typeof(Transform))[0];
		
		Debug.Log(busyNode);		 			
		// The int overload of Random.Range excludes the maximum, so five entries give an index
		// from 0 to 4.
		nextChosen = availableNext[Random.Range(0,availableNext.Length)];
		frontSnapPoint = transform.Find("front_Point");
	}
		
	void Update ()
	{
		if (t >= spawnNextTimer && canIhaveKids == 1)
		{
			Transform tmp;
			tmp = Instantiate(nextChosen, frontSnapPoint.position, frontSnapPoint.rotation) as Transform;
				
			Debug.Log(tmp);					
							
			tmp.parent = worldNull;
			tmp.rotation = Quaternion.identity;
			Transform frontPoint_findHolder;
			frontPoint_findHolder = (Transform)tmp.GetComponentsInChildren(typeof(Transform))[0];
			frontPoint_findHolder.rotation = frontSnapPoint.rotation;
			

			
			
			
			// Clearing the flag limits each piece to a single successor.
			canIhaveKids = 0;

		}

		
		if (t >= lifeTimer)
			Destroy(gameObject);
			
		newLocation = moveSpeed * Time.deltaTime;
		// Moves the parent along its own negative forward axis. For example, moveSpeed 10 at 0.02
		// s per frame moves it 0.2 units.
		topNode.Translate(Vector3.forward * (newLocation * -1));
		
		t += Time.deltaTime;
		
	}
	
	void Main ()
	{
	
	}
}
