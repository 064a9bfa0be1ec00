// A stand-in for the Unity engine: objects, components and behaviours, with the members the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string ownName;
		internal bool destroyed;

		public virtual string name {
			get { return ownName; }
			set { ownName = value; }
		}

		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		/// <summary>
		/// Clones a prefab with a copy of each component into the scene, and wakes its behaviours at once.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject prefab = (GameObject)original;
			GameObject clone = new GameObject (prefab.name + "(Clone)");
			clone.components.Clear ();
			foreach (Component component in prefab.components) {
				Component copy = (Component)component.MemberwiseClone ();
				copy.gameObject = clone;
				clone.components.Add (copy);
				if (copy is Transform) {
					clone.transform = (Transform)copy;
				}
				if (copy is Renderer) {
					((Renderer)copy).material = new Material { color = ((Renderer)component).material.color };
				}
			}
			clone.transform.position = position;
			foreach (Component component in clone.components) {
				if (component is MonoBehaviour) {
					Host.Awake ((MonoBehaviour)component);
				}
			}
			return clone;
		}

		/// <summary>
		/// The object reads as false at once here; Unity delays destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy (Object o) {
			o.destroyed = true;
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.scene.Add (this);
		}

		/// <summary>
		/// Awake waits for the next Host.Frame here; Unity calls Awake at once when a component is
		/// added to an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components) {
				if (component is T) {
					return (T)component;
				}
			}
			return null;
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public static GameObject Find (string name) {
			return Host.scene.Find (g => g.activeSelf && g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken;
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		/// <summary>
		/// Nothing is parented, so the local position is the position.
		/// </summary>
		public Vector3 localPosition {
			get { return position; }
			set { position = value; }
		}
	}

	public class HideInInspector : Attribute {
	}
}
