/*
 * Pushes string inputs into the shader on this object's renderer material. Each update method
 * parses its input, rescales it into the range the shader expects, stores it in a field and writes
 * it to a named material property. Start first switches the material to a shader looked up by
 * name, so those property names refer to that shader. Hex helpers convert between a Color and six
 * uppercase RRGGBB digits.
 */
using System;
using UnityEngine;

[Serializable]
public class electricPulse_informer : MonoBehaviour
{
	public float mainSpeed;

	public float pulseSpeed;

	public float pulseSpread;

	public float pulseDensity;

	private object geoShader;

	private object geoMat;

	private Color pulseColor;
	public virtual void Awake()
	{
		Application.targetFrameRate = 60;
	}

	public virtual void Start()
	{
		this.renderer.material.shader = Shader.Find("Talrolor/Hypnotic_Scroll_X");
		Debug.Log(this.geoShader);
	}

	public virtual string GetHex(int @decimal)
	{
		// The index must be 0 to 15, and each value becomes one hex digit.
		string hexArray = "0123456789ABCDEF";
		return String.Empty + hexArray[@decimal];
	}

	public virtual int HexToInt(char hexChar)
	{
		string hexString = String.Empty + hexChar;
		// Only digits and uppercase A to F are recognised; any other character, lowercase
		// included, yields 0.
		if (hexString == "0") { return 0; } else if (hexString == "1") { return 1; } else if (hexString == "2") { return 2; } else if (hexString == "3") { return 3; } else if (hexString == "4") { return 4; } else if (hexString == "5") { return 5; } else if (hexString == "6") { return 6; } else if (hexString == "7") { return 7; } else if (hexString == "8") { return 8; } else if (hexString == "9") { return 9; } else if (hexString == "A") { return 10; } else if (hexString == "B") { return 11; } else if (hexString == "C") { return 12; } else if (hexString == "D") { return 13; } else if (hexString == "E") { return 14; } else if (hexString == "F") { return 15; } else {
				return 0;
			}
	}

	public virtual string RGBToHex(Color color)
	{
		float red = color.r * 255;
		float green = color.g * 255;
		float blue = color.b * 255;
		// A channel of 0.6 gives 153, which splits into 9 and 9, so the pair is "99".
		string redHigh = GetHex((int)Mathf.Floor(red / 16));
		string redLow = GetHex((int)Mathf.Floor(red % 16));
		string greenHigh = GetHex((int)Mathf.Floor(green / 16));
		string greenLow = GetHex((int)Mathf.Floor(green % 16));
		string blueHigh = GetHex((int)Mathf.Floor(blue / 16));
		string blueLow = GetHex((int)Mathf.Floor(blue % 16));
		return redHigh + redLow + greenHigh + greenLow + blueHigh + blueLow;
	}

	public virtual Color HexToRGB(string color)
	{
		// Each pair of digits is read as high nibble then low nibble: "FF8000" gives red 1, green
		// 128/255 and blue 0, with alpha fixed at 1.
		float red = (float)(HexToInt(color[1]) + (HexToInt(color[0]) * 16)) / 255;
		float green = (float)(HexToInt(color[3]) + (HexToInt(color[2]) * 16)) / 255;
		float blue = (float)(HexToInt(color[5]) + (HexToInt(color[4]) * 16)) / 255;
		var result = new Color();
		result.r = red;
		result.g = green;
		result.b = blue;
		result.a = 1;
		return result;
	}

	public virtual void updatePulseSpeed(string inputString)
	{
		pulseSpeed = float.Parse(inputString);
		// An input of 0 to 1 maps to -12 to 12, with 0.5 giving zero.
		pulseSpeed = (pulseSpeed - 0.5f) * 24;
		this.renderer.material.SetFloat("_HipSpeed", pulseSpeed);
	}

	public virtual void updateSpeed(string inputString)
	{
		mainSpeed = float.Parse(inputString);
		// Same centring as the pulse speed, but scaled to -8 to 8.
		mainSpeed = (mainSpeed - 0.5f) * 16;
		this.renderer.material.SetFloat("_MainSpeed", mainSpeed);
	}

	public virtual void updatePulseColor(string inputString)
	{
		// The first three characters are dropped, and the next six are read as RRGGBB.
		inputString = inputString.Substring(3);
		pulseColor = HexToRGB(inputString);
		this.renderer.material.SetColor("_MainColor", pulseColor);
	}

	public virtual void updatePulseSpread(string inputString)
	{
		pulseSpread = float.Parse(inputString);
		// 0 to 1 maps to 0.1 to 5.0.
		pulseSpread = pulseSpread * 4.9f + 0.1f;
		this.renderer.material.SetFloat("_Range1", pulseSpread);
	}

	public virtual void updatePulseDensity(string inputString)
	{
		pulseDensity = float.Parse(inputString);
		// 0 to 1 maps to 1 to 100.
		pulseDensity = pulseDensity * 99 + 1;
		this.renderer.material.SetFloat("_Range2", pulseDensity);
	}

	public virtual void FixedUpdate()
	{
	}

	public virtual void Main()
	{
		geoMat = ((Renderer)this.gameObject.GetComponentInChildren(typeof(Renderer))).material;
		mainSpeed = -4.2f;
		pulseSpeed = 8f;
		pulseSpread = 4.5f;
		pulseDensity = 8f;
		pulseColor.r = 0;
		pulseColor.g = 0.6f;
		pulseColor.b = 0.4f;
	}
}
