// Stand-in for the Unity player and editor (Player: the scene, the lifecycle, coroutines, frames, key presses and
// the page's messages) and for UnityEngine's Time, Input, KeyCode, Debug, Application, QualitySettings and
// WaitForSeconds, written from what src/ calls. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the editor and the player do: hold the scene, keep prefabs out of it, play frames of 0.02 s, press keys
	/// and send the page's messages.
	/// </summary>
	public static class Player
	{
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int frame;
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<GameObject> doomed = new List<GameObject>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int after;
			public float until;
		}

		/// <summary>Empties the scene and starts time again.</summary>
		public static void NewScene()
		{
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			pressed.Clear();
			down.Clear();
			frame = 0;
			Application.targetFrameRate = -1;
			QualitySettings.antiAliasing = 0;
		}

		/// <summary>A new object kept out of the scene: it never runs and is not found, but can be copied.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.prefab = true;
			return prefab;
		}

		/// <summary>The objects active in the scene, in the order they were made.</summary>
		public static GameObject[] Objects()
		{
			return objects.Where(o => o.activeInHierarchy).ToArray();
		}

		/// <summary>GetKeyDown(key) is true during the next frame.</summary>
		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		/// <summary>As the page's SendMessage: calls method(value) on every active script that has it public.</summary>
		public static void Send(string method, string value)
		{
			foreach (MonoBehaviour script in Scripts())
			{
				MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(string) }, null);
				if (info != null)
					Call(script, info, value);
			}
		}

		/// <summary>
		/// Each frame: Awake where not yet woken, Main then Start where not yet started, FixedUpdate of all, Update
		/// of all, the coroutines that are due, then the destroyed objects leave.
		/// </summary>
		public static void Play(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				frame++;
				down = pressed;
				pressed = new HashSet<KeyCode>();
				foreach (MonoBehaviour script in Scripts())
					if (!script.awake)
						Awake(script);
				foreach (MonoBehaviour script in Scripts())
					if (!script.started && script.gameObject.activeInHierarchy)
					{
						script.started = true;
						Call(script, "Main");
						IEnumerator steps = Call(script, "Start") as IEnumerator;
						if (steps != null)
							StartCoroutine(script, steps);
					}
				foreach (MonoBehaviour script in Scripts())
					if (script.started && script.gameObject.activeInHierarchy)
						Call(script, "FixedUpdate");
				foreach (MonoBehaviour script in Scripts())
					if (script.started && script.gameObject.activeInHierarchy)
						Call(script, "Update");
				foreach (Routine routine in routines.ToArray())
					if (frame > routine.after && Time.time >= routine.until - 1e-5f && routine.owner.gameObject.activeInHierarchy)
					{
						routines.Remove(routine);
						Step(routine);
					}
				foreach (GameObject gone in doomed)
				{
					gone.transform.Link(null);
					Remove(gone);
				}
				doomed.Clear();
				routines.RemoveAll(r => r.owner.gameObject.destroyed);
			}
		}

		internal static void Wake(GameObject copy)
		{
			foreach (MonoBehaviour script in copy.GetComponentsInChildren(typeof(MonoBehaviour)))
				if (script.gameObject.activeInHierarchy)
					Awake(script);
		}

		internal static void Destroy(GameObject gone)
		{
			doomed.Add(gone);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Step(new Routine { owner = owner, steps = steps });
		}

		static void Step(Routine routine)
		{
			try
			{
				if (!routine.steps.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Report(routine.owner, "coroutine", e);
				return;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.after = frame;
			routine.until = Time.time + (wait == null ? 0 : wait.seconds);
			routines.Add(routine);
		}

		static void Remove(GameObject gone)
		{
			gone.destroyed = true;
			objects.Remove(gone);
			foreach (Transform child in gone.transform)
				Remove(child.gameObject);
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Awake(MonoBehaviour script)
		{
			script.awake = true;
			Call(script, "Awake");
		}

		/// <summary>Calls the script's message of that name, public or not, if it has one.</summary>
		static object Call(MonoBehaviour script, string message)
		{
			MethodInfo info = script.GetType().GetMethod(message, AnyInstance, null, Type.EmptyTypes, null);
			return info == null ? null : Call(script, info);
		}

		static object Call(MonoBehaviour script, MethodInfo info, params object[] arguments)
		{
			try
			{
				return info.Invoke(script, arguments);
			}
			catch (TargetInvocationException e)
			{
				Report(script, info.Name, e.InnerException);
				return null;
			}
		}

		/// <summary>As Unity's console: the error and the script it came from; play goes on.</summary>
		static void Report(MonoBehaviour script, string where, Exception e)
		{
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n  in " + script.GetType().Name + "." + where + " on " + script.name);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }

		public static float time { get { return Player.frame * 0.02f; } }
	}

	public enum KeyCode
	{
		P = 112
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Player.down.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
	}

	public static class QualitySettings
	{
		public static int antiAliasing { get; set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
