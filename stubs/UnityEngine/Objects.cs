// Stand-in for the Unity engine: the object tree. Every object is a UI object with a RectTransform.
// No scene file can be loaded, so leaf objects are supplied on demand: Transform.FindChild creates a
// missing child and GameObject.Find creates a missing root.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Drops the component at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Component component = obj as Component;
			if (component != null) FrameLoop.destroyed.Add(component);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly RectTransform rectTransform;

		public GameObject(string name)
		{
			this.name = name;
			rectTransform = new RectTransform();
			rectTransform.gameObject = this;
			components.Add(rectTransform);
			FrameLoop.roots.Add(rectTransform);
		}

		public Transform transform { get { return rectTransform; } }
		public GameObject gameObject { get { return this; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>The engine's own components are added on first request; a missing script is null.</summary>
		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T) return (T)component;
			if (typeof(MonoBehaviour).IsAssignableFrom(typeof(T))) return null;
			return AddComponent<T>();
		}

		/// <summary>The attached components of that type; none is added.</summary>
		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) FrameLoop.behaviours.Add(behaviour);
			return component;
		}

		/// <summary>Finds by name or A/B/C path: roots first, then depth first; a root is made when nothing has the name.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			Transform found = null;
			foreach (Transform root in FrameLoop.roots)
				if (root.name == parts[0]) { found = root; break; }
			if (found == null)
				foreach (Transform root in FrameLoop.roots)
					if ((found = root.FindDescendant(parts[0])) != null) break;
			if (found == null) found = new GameObject(parts[0]).transform;
			for (int i = 1; i < parts.Length; i++) found = found.FindChild(parts[i]);
			return found.gameObject;
		}

		/// <summary>No scene gives tags here, so no object carries one.</summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return new GameObject[0];
		}
	}

	public class Component : Object
	{
		GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; name = value.name; }
		}
		public Transform transform { get { return owner.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this); else FrameLoop.roots.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this); else FrameLoop.roots.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The world position: the sum of the local positions up the tree.</summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>The named child (or A/B path); a missing one is created empty.</summary>
		public Transform FindChild(string childName)
		{
			Transform current = this;
			foreach (string part in childName.Split('/')) {
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.name == part) { next = child; break; }
				if (next == null) {
					next = new GameObject(part).transform;
					next.parent = current;
				}
				current = next;
			}
			return current;
		}

		internal Transform FindDescendant(string childName)
		{
			foreach (Transform child in children) {
				if (child.name == childName) return child;
				Transform found = child.FindDescendant(childName);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Console.Error.WriteLine(message);
		}

		/// <summary>Calls the named method, public or private, once time seconds have passed.</summary>
		public void Invoke(string methodName, float time)
		{
			FrameLoop.invokes.Add(new FrameLoop.PendingInvoke { target = this, method = methodName, due = Time.time + time });
		}
	}
}
