/*
 * Runs a named scene from the command line. It checks the first argument against the scene table,
 * builds that scene, then reads each further argument in turn as a frame count, a method=value
 * message or a key name. After each frame count it prints every active object's transform,
 * material, light, camera and public script fields, then the clock and the player settings. Shader
 * values are added only for the pulse scene. A pressed key counts only during the next played
 * frame, so the order of steps matters.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// dotnet run --project example -- SCENE STEP...: builds SCENE, then for each STEP plays N frames and prints the
/// scene, presses a key for the next frame (P), or sends method=value to the scripts, as the page does.
/// </summary>
public static class Program
{
	/// <summary>What the pulse scene's scripts write on their materials.</summary>
	static readonly string[] shaderValues = { "_MainSpeed", "_HipSpeed", "_Range1", "_Range2" };

	public static int Main(string[] args)
	{
		if (args.Length == 0 || !Scenes.All.ContainsKey(args[0]))
		{
			Console.Error.WriteLine("usage: SCENE STEP... where SCENE is one of " + string.Join(", ", Scenes.All.Keys)
				+ " and STEP is a number of frames, a key such as P, or method=value");
			// Exit code 2 marks bad usage; 0 is returned after all steps.
			return 2;
		}
		Scenes.Build(args[0]);
		foreach (string step in args.Skip(1))
		{
			int frames;
			int equals = step.IndexOf('=');
			// A whole number is tried first; otherwise a step such as setCubeMoveSpeed=2 splits at
			// its first '=', and anything else must name a KeyCode.
			if (int.TryParse(step, out frames))
			{
				Player.Play(frames);
				Print(args[0] == "pulse");
			}
			else if (equals > 0)
				Player.Send(step.Substring(0, equals), step.Substring(equals + 1));
			else
				Player.Press((KeyCode)Enum.Parse(typeof(KeyCode), step));
		}
		return 0;
	}

	/// <summary>One line per active object, as the scene view and the inspector show it, then the player's settings.</summary>
	static void Print(bool withShaderValues)
	{
		foreach (GameObject shown in Player.Objects())
		{
			Transform at = shown.transform;
			string line = shown.name + " position " + Show(at.position) + " angles " + Show(at.eulerAngles) + " scale " + Show(at.localScale);
			Renderer drawn = shown.GetComponent<Renderer>();
			if (drawn != null)
			{
				Material material = drawn.sharedMaterial;
				line += " | material " + material.name + " " + Show(material.color) + " shader " + material.shader.name;
				if (withShaderValues)
				{
					// Properties never set on the material read back as 0, the default.
					line += string.Concat(shaderValues.Select(value => " " + value + " " + Show(material.GetFloat(value))));
					line += " _MainColor " + Show(material.GetColor("_MainColor")) + " _matrixYO1 " + material.GetMatrix("_matrixYO1");
				}
			}
			if (shown.light != null)
				line += " | light " + Show(shown.light.color);
			Camera camera = shown.GetComponent<Camera>();
			if (camera != null)
				line += " | background " + Show(camera.backgroundColor);
			// GetComponentsInChildren also returns descendants' scripts; the filter keeps this
			// object's own, since each descendant gets its own line.
			foreach (Component script in at.GetComponentsInChildren(typeof(MonoBehaviour)).Where(s => s.gameObject == shown))
			{
				line += " | " + script.GetType().Name;
				// DeclaredOnly leaves out fields inherited from base classes.
				foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					line += " " + field.Name + "=" + Show(field.GetValue(script));
			}
			Console.WriteLine(line);
		}
		Console.WriteLine("Time.time " + Show(Time.time) + " targetFrameRate " + Application.targetFrameRate + " antiAliasing " + QualitySettings.antiAliasing);
	}

	static string Show(object value)
	{
		if (value is float)
			return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		if (value is Vector3)
		{
			Vector3 v = (Vector3)value;
			return "(" + Show(v.x) + ", " + Show(v.y) + ", " + Show(v.z) + ")";
		}
		if (value is Color)
		{
			Color c = (Color)value;
			return "RGBA(" + Show(c.r) + ", " + Show(c.g) + ", " + Show(c.b) + ", " + Show(c.a) + ")";
		}
		// Tested before IEnumerable, so a Transform, which is also enumerable, prints its name
		// rather than its children.
		if (value is UnityEngine.Object)
			return ((UnityEngine.Object)value).name;
		if (value is IEnumerable && !(value is string))
			return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Show)) + "]";
		return value == null ? "null" : value.ToString();
	}
}
