/*
 * Holds four light colours, ring and light-rotator speeds and an anti-aliasing level. Main fills
 * these with defaults, and the public set methods accept new values as strings. The colour setters
 * turn hex text into a Color through HexToRGB and HexToInt, and RGBToHex with GetHex converts the
 * other way. FixedUpdate counts myCounter down, and when the count reaches zero it copies the
 * stored values onto the lights found by name, the rotateRingGeo and lightRotator components and
 * QualitySettings, then restarts the count. FixedUpdate writes to the objects that Main looks up,
 * so Main has to run first.
 */
using UnityEngine;

[System.Serializable]
public class informerScript : MonoBehaviour
{

	
	/// <summary>
	/// Sets how many fixed steps pass between pushes of the stored settings, through the countdown
	/// in FixedUpdate.
	/// </summary>
	public int resetLimit;
	
	private int myCounter;
	
	private Color lightOneColor_var; 
	
	private Color lightTwoColor_var;
			
	private Color lightThreeColor_var; 
	
	private Color lightFourColor_var;
	
	private int tmpLen;
	
	private GameObject light1;
	
	private GameObject light2;
	
	private GameObject light3;
		
	private GameObject light4;
	
	private GameObject sceneManagerGameObject;
	
	private GameObject lightRotatorGameObject;
	
	private float ringsRotateSpeed; 
	
	
	private float ringsAnimStyle; 
	
	
	private float lightsAnimSpeed; 
	
	private int customQuality; 
	
	
	void Awake () {
		Application.targetFrameRate = 60;
	}
	
	/// <summary>
	/// Maps 0 to 15 onto one uppercase hex digit, so 11 gives "B". A value outside that range
	/// indexes past the digit string and throws.
	/// </summary>
	public string GetHex(int _decimal) {
	
		string _numbers = "0123456789ABCDEF";
		return "" + _numbers[_decimal];
	
	}

	/// <summary>
	/// Any character other than 0 to 9 and uppercase A to F, including lowercase letters, gives 0.
	/// </summary>
	public int HexToInt(char hexChar) {
	
		switch ("" + hexChar) {
			case "0": return 0;
			case "1": return 1;
			case "2": return 2;
			case "3": return 3;
			case "4": return 4;
			case "5": return 5;
			case "6": return 6;
			case "7": return 7;
			case "8": return 8;
			case "9": return 9;
			case "A": return 10;
			case "B": return 11;
			case "C": return 12;
			case "D": return 13;
			case "E": return 14;
			case "F": return 15;
			default: return 0;
		}
	
	}
	
	/// <summary>
	/// Each channel is scaled to 0 to 255 and split into a high and a low digit. For r = 1 this
	/// gives 255: 255/16 floors to 15 and 255%16 is 15, so the result is "FF".
	/// </summary>
	public string RGBToHex(Color color) {
	
		float r_float = color.r * 255;
		float g_float = color.g * 255;
		float b_float = color.b * 255;
	
		string redHigh = GetHex((int)Mathf.Floor(r_float / 16));
		string redLow = GetHex((int)Mathf.Floor(r_float % 16));	
		string greenHigh = GetHex((int)Mathf.Floor(g_float / 16));
		string greenLow = GetHex((int)Mathf.Floor(g_float % 16));	
		string blueHigh = GetHex((int)Mathf.Floor(b_float / 16));
		string blueLow = GetHex((int)Mathf.Floor(b_float % 16));
				
		return ""+redHigh+redLow+greenHigh+greenLow+blueHigh+blueLow;
	
	}
	
	public Color HexToRGB(string color) {
	
		// Reads the first six characters as RRGGBB pairs and computes the high digit times 16 plus
		// the low digit, over 255. "FF8000" gives r 1, g 128/255 ≈ 0.502 and b 0.
		float r = (HexToInt(color[1])+HexToInt(color[0])*16) / 255f;
		float g = (HexToInt(color[3])+HexToInt(color[2])*16) / 255f;
		float b = (HexToInt(color[5])+HexToInt(color[4])*16) / 255f;
		
		Color returnColor = new Color();
		
		returnColor.r = r;
		returnColor.g = g;
		returnColor.b = b;
		returnColor.a = 1;
		
		return returnColor; 
	}
			
	public void setLightOne(string inputString)
	{
		tmpLen = inputString.Length;
		// Skips the first three characters so that HexToRGB reads the six hex digits that follow.
		// Input shorter than nine characters throws.
		inputString = inputString.Substring(3);
		lightOneColor_var = HexToRGB(inputString);
	}
	
	public void setLightTwo(string inputString)
	{
		tmpLen = inputString.Length;
		inputString = inputString.Substring(3);
		lightTwoColor_var = HexToRGB(inputString);
	}
	
	public void setLightThree(string inputString)
	{
		tmpLen = inputString.Length;
		inputString = inputString.Substring(3);
		lightThreeColor_var = HexToRGB(inputString);
	}
	
	public void setLightFour(string inputString)
	{
		tmpLen = inputString.Length;
		inputString = inputString.Substring(3);
		lightFourColor_var = HexToRGB(inputString);
	}
	
	public void setRingsRotateSpeed(string inputString)
	{
		// float.Parse throws on text it cannot parse. The new value only reaches the scene on the
		// next push in FixedUpdate.
		ringsRotateSpeed = float.Parse(inputString);
	}
	
	public void setRingsRotateStyle(string inputString)
	{
		ringsAnimStyle = float.Parse(inputString);
	}
	
	public void setLightsRotateSpeed(string inputString)
	{
		lightsAnimSpeed = float.Parse(inputString);
	}
	
	public void setCustomQuality(string inputString)
	{
		customQuality = int.Parse(inputString);
	}
	
	void FixedUpdate ()
	{

		if (myCounter <= 0)
		{
	
			// The setters only change fields. This block is where every stored value is copied out
			// in one batch.
			light1.light.color = lightOneColor_var; 
		
			light2.light.color = lightTwoColor_var;
			
			light3.light.color = lightThreeColor_var; 
			
			light4.light.color = lightFourColor_var;
			
			sceneManagerGameObject.GetComponent<rotateRingGeo>().animSpeed = ringsRotateSpeed;  
			
			sceneManagerGameObject.GetComponent<rotateRingGeo>().valueOffset = ringsAnimStyle;
			
			lightRotatorGameObject.GetComponent<lightRotator>().rotateSpeed = lightsAnimSpeed; 
			
			QualitySettings.antiAliasing = customQuality;
			
			myCounter = resetLimit;
		}
		
		// Subtracting a fraction of a second and truncating to int lowers the count by one per
		// step, so 3 becomes 2.98 and then 2. With resetLimit 3, the push therefore happens every
		// third fixed step.
		myCounter = (int)(myCounter - Time.deltaTime);
	}
	
	void Main ()
	{
		// Starting the count at resetLimit makes the first push wait a full cycle. After that come
		// the default colours, the name lookups, the default speeds and anti-aliasing level 8.
		myCounter = resetLimit;
		
		lightOneColor_var.r = 1;
		lightOneColor_var.g = 0.156f;
		lightOneColor_var.b = 0.098f;
		
		lightTwoColor_var.r = 0.074f;
		lightTwoColor_var.g = 0.65f;
		lightTwoColor_var.b = 1;
		
		lightThreeColor_var.r = 0.99f;
		lightThreeColor_var.g = 0.482f;
		lightThreeColor_var.b = 0.082f;
		
		lightFourColor_var.r = 0.564f;
		lightFourColor_var.g = 0.125f;
		lightFourColor_var.b = 0.984f;
		 
		light1 = GameObject.Find("light1");
		
		light2 = GameObject.Find("light2");
		
		light3 = GameObject.Find("light3");
		
		light4 = GameObject.Find("light4");
		
		sceneManagerGameObject = GameObject.Find("SceneManager");
		
		lightRotatorGameObject = GameObject.Find("lightRotator");
		
		ringsRotateSpeed = 0.1f; 
		
		ringsAnimStyle = 0.05f; 
		
		
		lightsAnimSpeed = 15; 
		
		customQuality = 8; 
		

	}
}
