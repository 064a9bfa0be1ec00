// A stand-in for the Unity engine: the drawing, sound, camera and text components the scripts call.
namespace UnityEngine {

	public class Material {
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
	}

	/// <summary>
	/// A named blank placeholder: the game's art is missing.
	/// </summary>
	public class Sprite : Object {
	}

	public class AudioSource : Component {
		/// <summary>
		/// How often Play was called, so the host can tell what sounded.
		/// </summary>
		public int plays;

		public void Play () {
			plays++;
		}
	}

	/// <summary>
	/// An orthographic view along +z, 7.04 wide and 10 high; a viewport point's z is its depth from the camera.
	/// </summary>
	public class Camera : Component {
		const float width = 7.04f;
		const float height = 10f;

		public Vector3 WorldToViewportPoint (Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3 (d.x / width + 0.5f, d.y / height + 0.5f, d.z);
		}

		public Vector3 ViewportToWorldPoint (Vector3 position) {
			return transform.position + new Vector3 ((position.x - 0.5f) * width, (position.y - 0.5f) * height, position.z);
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}

namespace UnityEngine.EventSystems {

	/// <summary>
	/// A placeholder: the scripts only name this namespace.
	/// </summary>
	public class EventSystem {
	}
}
