/*
 * Builds a grid of child cubes, hides a set number of them to leave gaps, then keeps sliding
 * neighbouring cubes into those gaps. Main spawns the grid, fills the index-aligned active and
 * position lists, and records each hidden cube's local position in the empty list on the
 * emptyHolder of holderOfEmpties; that list is the state every move shares. Start launches one
 * move chain per hidden cube, and it only does so once Main has set the spawn counter. Each chain
 * loops through DoIt, which checks out a random empty spot and a free adjacent cube, and
 * SmoothMove, which animates the slide, returns the cube, frees its old spot, waits and calls DoIt
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cube_FamilyManager_Rev3 :  MonoBehaviour
{
	public float cubeSize;
	public int droppedCubes;
	private int droppedCubesCounter;
	public float cubeSpeed;
	public float cubeSpeedRandomAmt;
	public float cubePause;
	public float cubePauseRandomAmt;
	public GameObject holderOfEmpties; 
	public Transform thingToInstantiate; 
	public int arraySize_X;
	public int arraySize_Y;
	public int arraySize_Z;
	private int randInt;
	private int droppedCubesSpawnCounter ;
	/// <summary>
	/// cubeChildrenActive and cubeChildrenInitPositions stay index-aligned because the drop loop in
	/// Main removes the same index from both.
	/// </summary>
	private List<Transform> cubeChildrenActive  = new List<Transform>();
	private List<Transform> cubeChildrenFull  = new List<Transform>();
	private List<Vector3> cubeChildrenInitPositions  = new List<Vector3>();
	private List<Vector3> cubeChildrenInitPositionsFull  = new List<Vector3>();
	/// <summary>
	/// Cubes currently being moved; PickMoverCube skips them, so a cube chosen by one chain is not
	/// offered to another until SmoothMove checks it back in.
	/// </summary>
	private List<Transform> cubes_CheckedOut  = new List<Transform>();
	private List<Vector3> empties_CheckedOut  = new List<Vector3>();
	private Transform spawnedPiece ;
	public Color tileStartingColor  = new Color(0.101f, 0.847f, 0, 1);
	public float tileColorVariance ;
	public float cubeColorBrightnessMult ;
	public Color pulseColor  = new Color(0.2f, 3, 0.2f,1);
	public float viewScale;

	/// <summary>
	/// In-place Fisher-Yates shuffle: each position swaps with a random index from itself to the
	/// end (integer Random.Range excludes the upper bound), and the same list object is returned.
	/// </summary>
	public List<Transform> ShuffleThis (List<Transform> data)
	{
		int count = data.Count;
		for (int last = 0; last < count; last++) {
			int rnd = UnityEngine.Random.Range(last, count);
			Transform temp = data[last];
			data[last] = data[rnd];
			data[rnd] = temp;
		}

		return data;
	}
	
	/// <summary>
	/// Same in-place shuffle as ShuffleThis, for position lists.
	/// </summary>
	public List<Vector3> ShuffleThat (List<Vector3> data)
	{
		int count = data.Count;
		for (int last = 0; last < count; last++) {
			int rnd = UnityEngine.Random.Range(last, count);
			Vector3 temp = data[last];
			data[last] = data[rnd];
			data[rnd] = temp;
		}
		return data;
	}
	
	/// <summary>
	/// Removes the spot from the shared empty list so other chains cannot pick it while this move
	/// runs; the result holds a status flag at index 0 and the spot at index 1.
	/// </summary>
	public ArrayList CheckOutEmpty(Vector3 item)
	{
		bool success;
		ArrayList returnArray = new ArrayList() ;
		success = false;
		holderOfEmpties.GetComponent<emptyHolder>().empties_CheckedOut.Remove(item);
		returnArray.Add(success);
		returnArray.Add(item);
		return returnArray ;
	}
	
	/// <summary>
	/// Puts a position back into the shared empty list; the result holds only a status flag.
	/// </summary>
	public ArrayList CheckInEmpty(Vector3 item)
	{
		bool success;
		ArrayList returnArray = new ArrayList() ;
		success = false;
		holderOfEmpties.GetComponent<emptyHolder>().empties_CheckedOut.  Add(item);
		returnArray.Add(success);
		return returnArray ;
	}
	
	/// <summary>
	/// Adds the cube to cubes_CheckedOut unless it is already there; index 0 of the result is true
	/// only when it was added, and index 1 is the cube.
	/// </summary>
	public ArrayList CheckOutMover(Transform item)
	{
		bool success;
		ArrayList returnArray = new ArrayList() ;
		success = false;

		if (cubes_CheckedOut.IndexOf(item)== -1) {
			cubes_CheckedOut.Add(item);	
			success = true ;
		} 

		returnArray.Add(success);
		returnArray.Add(item);
		return returnArray ;

	}
	
	/// <summary>
	/// Index 0 of the result is true only if the cube was checked out and has now been removed.
	/// </summary>
	public ArrayList CheckInMover(Transform item)
	{
		bool success;
		ArrayList returnArray = new ArrayList() ;
		success = false;
		
		if (cubes_CheckedOut.IndexOf(item)!= -1) {
			cubes_CheckedOut.Remove(item);	
			success = true ;
		} 
		
		returnArray.Add(success);
		return returnArray ;
		
	}
	
	/// <summary>
	/// Takes a random entry of the shared empty list, removes it through CheckOutEmpty and returns
	/// it at index 0; the list must hold at least one entry, since Random.Range(0, 0) gives 0 and
	/// indexing an empty list throws.
	/// </summary>
	public ArrayList PickEmptySpot(List<Vector3> moversData)
	{
		ArrayList returnArray = new ArrayList() ;
		Vector3 returnVect;
		returnVect = holderOfEmpties.GetComponent<emptyHolder>().empties_CheckedOut[UnityEngine.Random.Range(  0 ,  holderOfEmpties.GetComponent<emptyHolder>().empties_CheckedOut.Count  )];
		ArrayList checkoutStatus = CheckOutEmpty(returnVect);
		if ((bool)checkoutStatus[0] ){
			returnArray.Add(returnVect);
		} else {
			returnArray.Add(returnVect);
		}
		
		return returnArray ;
	}
	
	/// <summary>
	/// Collects active, not checked-out cubes exactly one cubeSize from chosenEmpty along one axis
	/// with the other two coordinates equal, so at most its six face neighbours; e.g. with cubeSize
	/// 1 and an empty at (0,0,0), cubes at (1,0,0) or (0,-1,0) qualify but (1,1,0) does not.
	/// Comparisons use exact float equality, so positions must match grid values exactly.
	/// </summary>
	public Transform PickMoverCube(Vector3 chosenEmpty )
	{
		Transform returnTransform = null;
		List<Transform> possibleCubeMatches = new List<Transform>();
		
		for( int currIndex=0;currIndex<cubeChildrenActive.Count;currIndex++ ) {
			if (cubes_CheckedOut.IndexOf(cubeChildrenActive[currIndex]) == -1 ) {
				if( cubeChildrenActive[currIndex].localPosition  != chosenEmpty  ) {
					if(cubeChildrenActive[currIndex].localPosition[0]!= chosenEmpty[0]){
						if(cubeChildrenActive[currIndex].localPosition[1]== chosenEmpty[1]){
							if(cubeChildrenActive[currIndex].localPosition[2]== chosenEmpty[2]){
								if(cubeChildrenActive[currIndex].localPosition[0]== (chosenEmpty[0]+cubeSize) ||  cubeChildrenActive[currIndex].localPosition[0]== (chosenEmpty[0]-cubeSize)  ){
									possibleCubeMatches.Add(cubeChildrenActive[currIndex]) ;
								}
							}
						}
					}
					
					if(cubeChildrenActive[currIndex].localPosition[0]== chosenEmpty[0]){
						if(cubeChildrenActive[currIndex].localPosition[1]!= chosenEmpty[1]){
							if(cubeChildrenActive[currIndex].localPosition[2]== chosenEmpty[2]){
								if(cubeChildrenActive[currIndex].localPosition[1]== (chosenEmpty[1]+cubeSize) ||  cubeChildrenActive[currIndex].localPosition[1]== (chosenEmpty[1]-cubeSize)  ){
									possibleCubeMatches.Add(cubeChildrenActive[currIndex]) ;
								}
							}
						}
					}
					
					if(cubeChildrenActive[currIndex].localPosition[0]== chosenEmpty[0]){
						if(cubeChildrenActive[currIndex].localPosition[1]== chosenEmpty[1]){
							if(cubeChildrenActive[currIndex].localPosition[2]!= chosenEmpty[2]){
								if(cubeChildrenActive[currIndex].localPosition[2]== (chosenEmpty[2]+cubeSize) ||  cubeChildrenActive[currIndex].localPosition[2]== (chosenEmpty[2]-cubeSize)  ){
									possibleCubeMatches.Add(cubeChildrenActive[currIndex]) ;
								}
							}
						}	
					}
				}
			}

		}
		
		// With no free neighbour, the transform of the scene object named breakObject is returned
		// instead and is not checked out.
		if(possibleCubeMatches.Count == 0) {
			returnTransform = GameObject.Find("breakObject").transform;
		}else{
			returnTransform = possibleCubeMatches[  UnityEngine.Random.Range(  0 ,  possibleCubeMatches.Count    )   ];	
			CheckOutMover(returnTransform);
		}
		
		
		
		return returnTransform ;
		
	}
	
	/// <summary>
	/// Slides the cube in local space while fading its colour from pulseColor to a freshly
	/// randomised tile colour, then releases the cube, frees startpos as a new empty spot, waits
	/// and calls DoIt, so each chain keeps running.
	/// </summary>
	public  IEnumerator SmoothMove(Transform objToMove, Vector3 startpos, Vector3 endpos, float seconds) {
		float i = 0;
		
		
		// Duration is jittered by up to plus or minus cubeSpeedRandomAmt; e.g. 0.4 with 0.1 gives
		// 0.3 to 0.5 seconds.
		float randToAdd = UnityEngine.Random.Range(cubeSpeedRandomAmt*-1, cubeSpeedRandomAmt ) ;
		seconds = seconds+randToAdd;
		
		Renderer tileRenderer = (Renderer)objToMove.gameObject.GetComponentInChildren(typeof(Renderer));
		
		Color tmpMaterialColor = tileRenderer.material.color;
		// Each channel is drawn from tileStartingColor plus or minus tileColorVariance, clamped to
		// 0..1, then scaled; e.g. green 0.847 with variance 0.5 gives 0.347..1, and times 1.5
		// gives about 0.52..1.5.
		tmpMaterialColor[0] = UnityEngine.Random.Range(Mathf.Clamp(tileStartingColor[0]-tileColorVariance,0,1),Mathf.Clamp(tileStartingColor[0]+tileColorVariance,0,1))*cubeColorBrightnessMult;
		tmpMaterialColor[1] = UnityEngine.Random.Range(Mathf.Clamp(tileStartingColor[1]-tileColorVariance,0,1),Mathf.Clamp(tileStartingColor[1]+tileColorVariance,0,1))*cubeColorBrightnessMult;
		tmpMaterialColor[2] = UnityEngine.Random.Range(Mathf.Clamp(tileStartingColor[2]-tileColorVariance,0,1),Mathf.Clamp(tileStartingColor[2]+tileColorVariance,0,1))*cubeColorBrightnessMult;
		tmpMaterialColor[3] = 1 ;
		
		// i grows by each frame's share of the duration, so the loop ends after about that many
		// seconds; SmoothStep eases both position and colour at the ends.
		while (i <= 1.0f) {
			i += Time.deltaTime/seconds;
			objToMove.localPosition = Vector3.Lerp(startpos,endpos,Mathf.SmoothStep(0,1,i));
			tileRenderer.material.color = Color.Lerp(pulseColor,tmpMaterialColor,Mathf.SmoothStep(0,1,i));
			yield return null;
		}
		
		// The cube's old position becomes the new empty spot, which is what lets the gaps wander
		// through the grid.
		CheckInMover(objToMove);		
		CheckInEmpty(startpos);		
		
		// Pause is cubePause plus up to cubePause*cubePauseRandomAmt; e.g. 0.5 and 0.5 give 0.5 to
		// 0.75 seconds.
		yield return new WaitForSeconds(cubePause+UnityEngine.Random.Range(0, cubePause*cubePauseRandomAmt)  );
		DoIt();
	}
	
	/// <summary>
	/// One move step: pick an empty spot, pick a neighbouring cube for it, and slide that cube from
	/// its current position into the spot.
	/// </summary>
	public void DoIt()
	{
		ArrayList emptySpot = PickEmptySpot(cubeChildrenInitPositionsFull);
		Transform pickedCube = PickMoverCube((Vector3)emptySpot[0]);
		StartCoroutine(SmoothMove(pickedCube,pickedCube.localPosition, (Vector3)emptySpot[0] ,cubeSpeed));
	}

		
	/// <summary>
	/// Starts droppedCubes move chains staggered by the same randomised pause; with a zero counter
	/// no chain starts.
	/// </summary>
	public  IEnumerator Start () {     
		while(droppedCubesSpawnCounter>0){
			DoIt();

			droppedCubesSpawnCounter --;
			yield return new WaitForSeconds(cubePause+UnityEngine.Random.Range(0, cubePause*cubePauseRandomAmt)  );
			
		}

	}
	
	
	
	public  void FixedUpdate () {     
	}
	
	/// <summary>
	/// Also overwrites tileColorVariance and cubeColorBrightnessMult with fixed values before
	/// building the grid.
	/// </summary>
	public void Main () {     
		droppedCubesCounter = droppedCubes;
		droppedCubesSpawnCounter = droppedCubes;
		tileColorVariance = 0.5f;
		cubeColorBrightnessMult = 1.5f;


		//spawn cubes

		
		int ii;
		int ll;
		int mm;
		// Loops count down from each size to 1, so raw positions on each axis run from cubeSize to
		// size*cubeSize.
		for (ii = arraySize_Z; ii>0; ii--){
			
			for (ll = arraySize_Y; ll>0; ll--){
				
				for (mm = arraySize_X; mm>0; mm--){
					spawnedPiece = (Transform) Instantiate(thingToInstantiate,new Vector3(mm*cubeSize, ll*cubeSize, ii*cubeSize),Quaternion.identity);//Quaternion identity means it has no rotation
					// Shifting by -(size*cubeSize)/2 - cubeSize/2 centres the grid on the origin;
					// e.g. size 3 and cubeSize 1 turn raw 1, 2, 3 into -1, 0, 1.
					spawnedPiece.Translate(((-cubeSize*arraySize_X)/2)-cubeSize/2,((-cubeSize*arraySize_Y)/2)-cubeSize/2,((-cubeSize*arraySize_Z)/2)-cubeSize/2);
					spawnedPiece.parent = this.transform ;
				}
				
			}
			
		}
		

		
		
		transform.localScale = new Vector3(viewScale, viewScale, viewScale);
		GameObject.Find("restlessCube_prefab").SetActive(false);
		
		// Iterates every child of this transform, so the lists also take in any children present
		// before spawning.
		foreach(Transform kid in transform) {
			cubeChildrenActive.Add(kid);
			cubeChildrenFull.Add(kid);
			cubeChildrenInitPositions.Add( new Vector3(kid.transform.localPosition[0],kid.transform.localPosition[1],kid.transform.localPosition[2]) );
			cubeChildrenInitPositionsFull.Add( new Vector3(kid.transform.localPosition[0],kid.transform.localPosition[1],kid.transform.localPosition[2]) );
			
		}
		
		// Hides droppedCubes random cubes and turns their positions into empty spots; droppedCubes
		// must not exceed the child count, or the pick indexes an empty list.
		while(droppedCubesCounter > 0)
		{
			//randomly select from number of active
			randInt = UnityEngine.Random.Range(0, cubeChildrenActive.Count);
			//deactivate 
			cubeChildrenActive[randInt].gameObject.SetActive(false) ;
			//remove from active array 
			cubeChildrenActive.RemoveAt(randInt);
			//add to empty list
			holderOfEmpties.GetComponent<emptyHolder>().empties_CheckedOut.Add(cubeChildrenInitPositions[randInt]);
			//remove from initial position keeper
			cubeChildrenInitPositions.RemoveAt(randInt);
			droppedCubesCounter -- ;
			
		}
		

	}
	
}
