// Stand-in for the Unity engine: objects, components, time, input and levels, as the scripts call them.
using System;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Models objects as component lists on GameObjects, each of which joins the engine's scene
	/// when it is constructed. Destroy and LoadLevel only record a request, which the engine's
	/// frame carries out at its end. Input reads the engine's sets of held keys.
	/// </summary>
	public class Object {
		public string name;

		// The copy carries the original's tag, scale and components with their field values.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject o = (GameObject)original, g = new GameObject (o.name) { tag = o.tag };
			g.transform.position = position;
			g.transform.rotation = rotation;
			g.transform.localScale = o.transform.localScale;
			foreach (Component c in o.components) {
				g.Add (c.Copy ());
			}
			return g;
		}

		public static void Destroy (Object obj) => Engine.doomed.Add ((GameObject)obj);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal System.Collections.Generic.List<Component> components = new ();

		// A new object is placed in the running scene.
		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add (this);
		}

		public Component Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		/// <summary>
		/// The Transform is not in the component list, so GetComponent&lt;Transform&gt; gives null
		/// here, while Unity returns the transform.
		/// </summary>
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public static GameObject FindGameObjectWithTag (string tag) => Engine.scene.Find (g => g.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal Component Copy () => (Component)MemberwiseClone ();
	}

	// A child's position follows its parent's position and rotation; nothing more of the hierarchy.
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public void Translate (Vector3 translation) => position += rotation * translation;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public static void print (object message) => Engine.Log ("print", message);
		public void StartCoroutine (string methodName) => Engine.StartRoutine (this, methodName);
		public void StopCoroutine (string methodName) => Engine.routines.ForEach (r => r.dead |= r.owner == this && r.name == methodName);
	}

	public class MeshRenderer : Component {
		public int sortingOrder;
	}

	public class SpriteRenderer : Component {
		public Color color = new Color (1, 1, 1);
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioClip : Object { }

	// There is no sound device: playing writes a line.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play () => Engine.Log ("play", clip.name);
	}

	// A box of size, scaled by the object's localScale, around its position.
	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2 (1, 1);
		public bool isTrigger;
	}

	public class Collision2D { }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float time, deltaTime = 1 / 60f;
	}

	public enum KeyCode { Space, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) => Engine.held.Contains (key) && !Engine.heldBefore.Contains (key);

		// The arrow keys, with no smoothing.
		public static float GetAxis (string axisName) {
			bool x = axisName == "Horizontal";
			return (Engine.held.Contains (x ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0)
				- (Engine.held.Contains (x ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0);
		}
	}

	public static class Application {
		public static int loadedLevel;
		public static void LoadLevel (int index) => Engine.nextLevel = index;
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}
