/*
 * Takes settings as strings from outside callers, parses them into private fields and raises dirty
 * flags, then pushes them in batches to the cube_FamilyManager_Rev3 on the scene object
 * cubeFamily_Parent_autoGen and to the camera. Main must run first, since it looks up that object
 * and sets the defaults that FixedUpdate pushes. FixedUpdate applies pending changes only when its
 * counter has run down, then resets it to resetLimit, so updates are throttled. Colours arrive as
 * hex text and pass through HexToRGB, and shape changes swap materials on the active children of
 * holderParent.
 */
using UnityEngine;

public class restlessInformer :  MonoBehaviour
{
	public GameObject holderParent; 
	public GameObject camHolder;
	public int resetLimit;
	private int myCounter ;
	private Color chosenColor ;
	private GameObject restlessManagerObject;
	
	private int numberOfDroppedCubes;
	private float cubeMoveSpeed;
	private float cubeMoveSpeedRand;

	private bool tileColorsNeedUpdating;
	private bool tileShapesNeedUpdating;
	private Color tileStartingColor;
	private float tileColorVariance;
	
	private float cubePauseDelay;
	private float cubePauseDelayVariance ;

	private float cubeColorBrightnessMult ;
	
	private Color bgColor;
	private Color pulseColor;
	private float pulseColorMult= 3.0f;
	
	public Material mat_circleSoft ;
	public Material mat_circleHard ;
	public Material mat_SquareSoft ;
	public Material mat_squareHard ;

	private string matIdent = "circle_soft";
	
	
	/// <summary>
	/// Requests 60 frames per second when the object loads.
	/// </summary>
	public void Awake()
	{
		Application.targetFrameRate = 60;
	}
	
	/// <summary>
	/// Returns the single uppercase hex digit for 0..15; any other value indexes outside the digit
	/// string and throws.
	/// </summary>
	public string GetHex(int decimalNum)
	{
		string hexArr="0123456789ABCDEF";

		return string.Empty+hexArr[decimalNum]; 
	}
	
	
	/// <summary>
	/// Only digits and uppercase A-F are recognised; anything else, lowercase letters included,
	/// yields 0.
	/// </summary>
	public int  HexToInt (char hexChar)
	{
		string moreDigit = string.Empty+hexChar;
		switch (moreDigit){
		case ("0"):
			return 0;
		case ("1"):
			return 1;
		case ("2"):
			return 2;
		case ("3"):
			return 3;
		case ("4"):
			return 4;
		case ("5"):
			return 5;
		case ("6"):
			return 6;
		case ("7"):
			return 7;
		case ("8"):
			return 8;
		case ("9"):
			return 9;
		case ("A"):
			return 10;
		case ("B"):
			return 11;
		case ("C"):
			return 12;
		case ("D"):
			return 13;
		case ("E"):
			return 14;				
		case ("F"):
			return 15;
		}
		return 0;
	}
	
	/// <summary>
	/// Formats a 0..1 colour as six uppercase hex digits, two per channel, ignoring alpha; e.g. r =
	/// 1 gives 255, floor(255/16) = 15 and 255 % 16 = 15, so FF. Channels above 1 push a digit
	/// index past 15.
	/// </summary>
	public string RGBToHex(Color color)
	{
		float cr=color.r*255;
		float cg=color.g*255;
		float cb=color.b*255;
		
		string r1 = GetHex((int)Mathf.Floor(cr/16));
		string r2 = GetHex((int)Mathf.Floor(cr%16));
		
		string g1 = GetHex((int)Mathf.Floor(cg/16));
		string g2 = GetHex((int)Mathf.Floor(cg%16));
		
		string b1 = GetHex((int)Mathf.Floor(cb/16));
		string b2 = GetHex((int)Mathf.Floor(cb%16));
		
		return r1+r2+g1+g2+b1+b2;
	}
	
	/// <summary>
	/// Reads the first six characters as RRGGBB, high digit first, into an opaque colour; e.g. 1A
	/// for red gives (10 + 1*16)/255 = 26/255, about 0.102. The string needs at least six
	/// characters.
	/// </summary>
	public Color HexToRGB(string color)
	{
		float r = (HexToInt(color[1])+HexToInt(color[0])*16f)/255;
		float g = (HexToInt(color[3])+HexToInt(color[2])*16f)/255;
		float b = (HexToInt(color[5])+HexToInt(color[4])*16f)/255;
		Color returnColor = new Color();
		
		returnColor.r = r;
		returnColor.g = g;
		returnColor.b = b;
		returnColor.a = 1;
		
		return returnColor ;
	}
	
	/// <summary>
	/// Each setter parses with int.Parse or float.Parse, which throw on malformed text, and only
	/// marks values dirty; nothing reaches the manager until a throttled FixedUpdate pass.
	/// </summary>
	public void  setNumberOfMoverCubes(string inputString){
		numberOfDroppedCubes = int.Parse(inputString );
		tileColorsNeedUpdating = true;
	}
	
	public void  setCubeMoveSpeed(string inputString){
		cubeMoveSpeed = float.Parse(inputString );
		tileColorsNeedUpdating = true;
	}
	
	public void  setcubeMoveSpeedRand(string inputString){
		cubeMoveSpeedRand = float.Parse(inputString );
		tileColorsNeedUpdating = true;
	}
	
	/// <summary>
	/// The first three characters are dropped before the rest is read as RRGGBB, the same as in
	/// set_bgColor and updatePulseColor.
	/// </summary>
	public void  updateTileStartingColor(string inputString){
		inputString = inputString.Substring(3);
		tileStartingColor = HexToRGB(inputString);


		tileColorsNeedUpdating = true;

	}
	
	public void  updateTileColorRandomization(string inputString){
		tileColorVariance = float.Parse(inputString );
		tileColorsNeedUpdating = true;
		
	}
	
	/// <summary>
	/// For each active child of holderParent, swaps its renderer's material by matIdent and
	/// restores the colour it had; an unrecognised matIdent leaves materials unchanged. Reading
	/// Renderer.material gives that renderer its own instance, so the colour set afterwards affects
	/// only that child.
	/// </summary>
	public void  updateTileShape(){
		bool re = true; //this helps me be more lazy by just having to swap the true here 
		
		//get all kids
		foreach(Transform kid in holderParent.transform) {

			
			if(kid.gameObject.activeSelf == re ){
				//if one of the active cubes is found
				
				//get its current color
				//apply new shape
				//apply its current color to the new shape 
				
				if(matIdent == "circle_soft" ){
					Renderer myRend = (Renderer)kid.gameObject.GetComponentInChildren(typeof(Renderer));
					Color tmpCubeColor = myRend.material.color;
					myRend.material = mat_circleSoft;
					myRend.material.color = tmpCubeColor;
				}
				
				if(matIdent == "circle_hard" ){
					Renderer myRend = (Renderer)kid.gameObject.GetComponentInChildren(typeof(Renderer));
					Color tmpCubeColor = myRend.material.color;
					myRend.material = mat_circleHard;
					myRend.material.color = tmpCubeColor;
				}
				
				if(matIdent == "square_soft" ){
					Renderer myRend = (Renderer)kid.gameObject.GetComponentInChildren(typeof(Renderer));
					Color tmpCubeColor = myRend.material.color;
					myRend.material = mat_SquareSoft;
					myRend.material.color = tmpCubeColor;
				}
				if(matIdent == "square_hard" ){
					Renderer myRend = (Renderer)kid.gameObject.GetComponentInChildren(typeof(Renderer));
					Color tmpCubeColor = myRend.material.color;
					myRend.material = mat_squareHard;
					myRend.material.color = tmpCubeColor;
				}

				
			}			
		}
	}
	
	/// <summary>
	/// SmoothMove reads these values at the start of each move, so cubes already on screen keep
	/// their colour until they move again.
	/// </summary>
	public void  updateTileColors(){
		restlessManagerObject.GetComponent<cube_FamilyManager_Rev3>().tileStartingColor = tileStartingColor;

		restlessManagerObject.GetComponent<cube_FamilyManager_Rev3>().tileColorVariance = tileColorVariance;
		restlessManagerObject.GetComponent<cube_FamilyManager_Rev3>().cubeColorBrightnessMult = cubeColorBrightnessMult;	
		
		
	}
	
	public void setCubePauseDelay(string inputString){
		cubePauseDelay = float.Parse(inputString );
		tileColorsNeedUpdating = true;
	}
	
	public void setCubePauseDelayVariance(string inputString){
		cubePauseDelayVariance = float.Parse(inputString );
		tileColorsNeedUpdating = true;
	}
	
	public void setCubeColorBrightnessMult(string inputString){
		cubeColorBrightnessMult = float.Parse(inputString );
		tileColorsNeedUpdating = true;
	}
	
	public void set_bgColor(string inputString){
		inputString = inputString.Substring(3);
		bgColor= HexToRGB(inputString);
		tileColorsNeedUpdating = true;

	}
	
	public void updatePulseColor(string inputString){
		inputString = inputString.Substring(3);
		pulseColor = HexToRGB(inputString);
		tileColorsNeedUpdating = true;

		
	}
	
	public void updatePulseColorMult(string inputString){
		pulseColorMult= float.Parse(inputString );
		tileColorsNeedUpdating = true;

		
	}
	
	/// <summary>
	/// Accepts circle_soft, circle_hard, square_soft or square_hard; the swap happens on the next
	/// throttled pass.
	/// </summary>
	public void updateShapeType(string inputString){
		matIdent = inputString;
		tileShapesNeedUpdating = true;
	}
	
	public void FixedUpdate () {     
		
		bool re = true; //this helps me be more lazy by just having to swap the true here 

		if(myCounter <= 0){
			
			//update bg color 
			if(tileColorsNeedUpdating == re){
				restlessManagerObject.GetComponent<cube_FamilyManager_Rev3>().cubeSpeed = cubeMoveSpeed;
				restlessManagerObject.GetComponent<cube_FamilyManager_Rev3>().cubeSpeedRandomAmt = cubeMoveSpeedRand;
				
				restlessManagerObject.GetComponent<cube_FamilyManager_Rev3>().cubePause = cubePauseDelay;
				restlessManagerObject.GetComponent<cube_FamilyManager_Rev3>().cubePauseRandomAmt =  cubePauseDelayVariance;

				camHolder.GetComponent<Camera>().backgroundColor = bgColor;
				
				updateTileColors();
				// The pulse colour is scaled before sending, so channels can exceed 1; e.g.
				// defaults (0.2, 1, 0.2) times 3 give (0.6, 3, 0.6).
				restlessManagerObject.GetComponent<cube_FamilyManager_Rev3>().pulseColor = new Color(pulseColor[0]*pulseColorMult,pulseColor[1]*pulseColorMult,pulseColor[2]*pulseColorMult,1);

				
				tileColorsNeedUpdating = false;
			}
			
			//update shapes
			if(tileShapesNeedUpdating == re){
				updateTileShape();
				
				tileShapesNeedUpdating = false;
			}
			
			// The decrement below truncates to int, so with a fixed step under one second the
			// counter drops by one per call, e.g. 4 - 0.02 = 3.98 becomes 3, and a pass runs once
			// every resetLimit calls.
			myCounter = resetLimit ;
		}
		
		
		//decriment for next update
		myCounter = (int)(myCounter - Time.deltaTime) ;
		
	}
	
	/// <summary>
	/// Looks up the manager object by name and sets defaults; tileColorsNeedUpdating starts true so
	/// the first pass pushes them.
	/// </summary>
	public void Main () {     
		myCounter = resetLimit ;
		restlessManagerObject = GameObject.Find("cubeFamily_Parent_autoGen");
		
		numberOfDroppedCubes = 24 ;
		cubeMoveSpeed = 0.4f ;
		cubeMoveSpeedRand = 0.1f ;

		tileColorsNeedUpdating =  true;
		tileShapesNeedUpdating =  false;
		tileStartingColor.r = 0.101f ;
		tileStartingColor.g = 0.847f ;
		tileStartingColor.b = 0 ;
		tileColorVariance = 0.5f ;
		

		cubePauseDelay =  0.5f;
		cubePauseDelayVariance = 0.5f ;
		

		cubeColorBrightnessMult = 1.5f ;
		

		bgColor.r = 0 ;
		bgColor.g = 0 ;
		bgColor.b = 0 ;
		
		
		pulseColor.r = 0.2f ;
		pulseColor.g = 1.0f ;
		pulseColor.b = 0.2f ;
		
		
	}
	
}
