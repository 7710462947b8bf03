// Stand-in for Unity's UnityEngine scene objects (Object, GameObject, Component, MonoBehaviour, Renderer, Material,
// Shader, Light, Camera), written from what src/ calls. There are no shader assets or rendering here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Copies original's object with its children and components (fields as they are, materials shared) into the
		/// scene as "NAME(Clone)" at the world position and rotation, wakes the copy, and returns the copy's
		/// counterpart of original.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component part = original as Component;
			GameObject source = part == null ? (GameObject)original : part.gameObject;
			GameObject copy = source.Copy();
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Player.Wake(copy);
			return part == null ? (Object)copy : copy.components[source.components.IndexOf(part)];
		}

		/// <summary>Takes the object and its children out of the scene at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Player.Destroy((GameObject)obj);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			Attach(transform);
			Player.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; }

		/// <summary>Active itself and through all its parents, and in the scene: not a prefab, not destroyed.</summary>
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null ? !prefab && !destroyed : transform.parent.gameObject.activeInHierarchy); }
		}

		public Light light { get { return GetComponent<Light>(); } }

		/// <summary>The active scene object of exactly this name, or null.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject candidate in Player.objects)
				if (candidate.name == name && candidate.activeInHierarchy)
					return candidate;
			return null;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		public Component GetComponentInChildren(Type type)
		{
			Component[] found = GetComponentsInChildren(type);
			return found.Length == 0 ? null : found[0];
		}

		/// <summary>This object's components of type first, then those of its active descendants.</summary>
		internal Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, found);
			return found.ToArray();
		}

		void Collect(Type type, List<Component> found)
		{
			foreach (Component component in components)
				if (type.IsInstanceOfType(component))
					found.Add(component);
			foreach (Transform child in transform)
				if (child.gameObject.activeSelf)
					child.gameObject.Collect(type, found);
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			for (int i = 1; i < components.Count; i++)
				copy.Attach(components[i].Copy());
			foreach (Transform child in transform)
				child.gameObject.Copy().transform.Link(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awake;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Transform transform { get { return gameObject.transform; } }

		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }

		public Component GetComponentInChildren(Type type)
		{
			return gameObject.GetComponentInChildren(type);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return gameObject.GetComponentsInChildren(type);
		}

		internal Component Copy()
		{
			Component copy = (Component)MemberwiseClone();
			copy.awake = false;
			copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>Runs routine to its first yield now; the player resumes it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Player.StartCoroutine(this, routine);
		}
	}

	public class Renderer : Component
	{
		Material assigned;

		/// <summary>Reading gives this renderer its own copy of what was assigned, made on the first read after an assignment.</summary>
		public Material material
		{
			get
			{
				if (assigned.owner != this)
					assigned = new Material(assigned) { owner = this };
				return assigned;
			}
			set { assigned = value; }
		}

		/// <summary>What the renderer draws with, read as the inspector shows it, making no copy.</summary>
		public Material sharedMaterial { get { return assigned; } }
	}

	public class Material : Object
	{
		internal Renderer owner;
		readonly Dictionary<string, object> values;

		public Material(Shader shader)
		{
			this.shader = shader;
			values = new Dictionary<string, object>();
		}

		public Material(Material source)
		{
			name = source.name + " (Instance)";
			shader = source.shader;
			values = new Dictionary<string, object>(source.values);
		}

		public Shader shader { get; set; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetFloat(string propertyName, float value)
		{
			values[propertyName] = value;
		}

		public void SetColor(string propertyName, Color value)
		{
			values[propertyName] = value;
		}

		public void SetMatrix(string propertyName, Matrix4x4 value)
		{
			values[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			return Get<float>(propertyName);
		}

		public Color GetColor(string propertyName)
		{
			return Get<Color>(propertyName);
		}

		public Matrix4x4 GetMatrix(string propertyName)
		{
			return Get<Matrix4x4>(propertyName);
		}

		T Get<T>(string propertyName)
		{
			object value;
			return values.TryGetValue(propertyName, out value) ? (T)value : default(T);
		}
	}

	/// <summary>A blank placeholder: there are no shader assets here, only names.</summary>
	public class Shader : Object
	{
		Shader()
		{
		}

		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Light : Component
	{
		public Color color { get; set; }
	}

	public class Camera : Component
	{
		public Color backgroundColor { get; set; }
	}
}
