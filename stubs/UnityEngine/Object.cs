// A stand-in for the Unity engine: objects, components and the scene they live in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		public static void Destroy(Object o) { Engine.dead.Add(o); }

		/// <summary>
		/// Only a GameObject can be copied, and only its own components, shallowly, so reference
		/// fields are shared with the original. Unity accepts any Object and copies the whole
		/// hierarchy.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject g = (GameObject)original, copy = new GameObject(g.name + "(Clone)") { tag = g.tag, layer = g.layer };
			copy.components.Clear();
			foreach (Component c in g.components)
			{
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
				if (k is Transform t) copy.transform = t;
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.scene.FirstOrDefault(g => g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public Vector3 position
		{
			// Adds only the parent's position and ignores rotation and scale, which Unity applies.
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// Does nothing, so AddComponent adds no required components, unlike Unity.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
