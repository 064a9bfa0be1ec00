// A stand-in for the Unity engine: its host side, which lays out nothing itself but keeps the scene,
// runs frames and passes on mouse messages and released keys, as the engine does for the scripts.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		/// <summary>
		/// The scene's objects in the order they were made; a prefab is taken out of it.
		/// </summary>
		public static List<GameObject> scene = new List<GameObject> ();
		public static bool quit;

		/// <summary>
		/// Empties the scene and reads the saved preferences again, before a scene is laid out.
		/// </summary>
		public static void Clear () {
			scene.Clear ();
			quit = false;
			Input.released = null;
			PlayerPrefs.Load ();
		}

		public static GameObject Prefab (string name) {
			GameObject prefab = new GameObject (name);
			scene.Remove (prefab);
			return prefab;
		}

		public static void Frame () {
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (!behaviour.awoken) {
					Awake (behaviour);
				}
			}
			List<MonoBehaviour> waiting;
			while ((waiting = Behaviours ().FindAll (b => !b.started)).Count > 0) {
				foreach (MonoBehaviour behaviour in waiting) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				Call (behaviour, "Update");
			}
			scene.RemoveAll (g => g.destroyed);
			Input.released = null;
		}

		/// <summary>
		/// Sends OnMouseDown, OnMouseUp or OnMouseUpAsButton to each behaviour of the object that has it.
		/// </summary>
		public static void Send (GameObject target, string message) {
			foreach (Component component in target.components.ToArray ()) {
				if (component is MonoBehaviour) {
					Call ((MonoBehaviour)component, message);
				}
			}
		}

		public static void Release (KeyCode key) {
			Input.released = key;
		}

		internal static void Awake (MonoBehaviour behaviour) {
			behaviour.awoken = true;
			Call (behaviour, "Awake");
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
			foreach (GameObject g in scene) {
				if (g.activeSelf) {
					foreach (Component component in g.components) {
						if (component is MonoBehaviour) {
							behaviours.Add ((MonoBehaviour)component);
						}
					}
				}
			}
			return behaviours;
		}

		static void Call (MonoBehaviour behaviour, string method) {
			MethodInfo found = behaviour.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null) {
				found.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}
}
