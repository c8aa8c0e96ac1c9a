// A plain stand-in for the Unity engine, not Unity itself: the objects, components and input that
// src/ and the example call, and one frame of Unity's loop for these scripts. No rendering, no scene
// files.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool gone;
		public virtual string name { get; set; }

		// False for null and for an object that has left the scene, as in Unity.
		public static implicit operator bool (Object o) {
			return o != null && !o.gone;
		}

		// Clones the whole object, a copy of each component, live in the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject (source.name + "(Clone)");
			clone.tag = source.tag;
			clone.components.Clear ();
			foreach (Component c in source.components) {
				clone.components.Add (c.CopyTo (clone));
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// The object leaves the scene at the end of the current frame.
		public static void Destroy (Object obj) {
			Scene.doomed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Scene.objects.Add (this);
		}

		public Transform transform { get { return GetComponent<Transform> (); } }

		public bool CompareTag (string tag) {
			return this.tag == tag;
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SendMessage (string methodName) {
			Send (methodName);
		}

		public void SendMessage (string methodName, object value) {
			Send (methodName, value);
		}

		// A message that no script of the object takes with that many parameters is an error.
		void Send (string methodName, params object[] args) {
			if (!Broadcast (methodName, args)) {
				throw new System.MissingMethodException (name + " has no script that takes " + methodName + " with " + args.Length + " parameter(s)");
			}
		}

		// Calls the method on each script of the object that has it; tells whether any did.
		internal bool Broadcast (string methodName, params object[] args) {
			bool taken = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ()) {
				taken |= script.Call (methodName, args);
			}
			return taken;
		}

		public static GameObject Find (string name) {
			return Scene.objects.FirstOrDefault (o => o.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			return Scene.objects.FirstOrDefault (o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Scene.objects.Where (o => o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public GUIText guiText { get { return GetComponent<GUIText> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value) {
			gameObject.SendMessage (methodName, value);
		}

		internal Component CopyTo (GameObject clone) {
			Component c = (Component)MemberwiseClone ();
			c.gameObject = clone;
			c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		// Calls each method of this script, private ones included, of that name and parameter count.
		internal bool Call (string methodName, params object[] args) {
			bool taken = false;
			foreach (MethodInfo m in GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (m.Name == methodName && m.GetParameters ().Length == args.Length) {
					m.Invoke (this, args);
					taken = true;
				}
			}
			return taken;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0f, 0f, 0f, 1f);
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}

		public Vector3 TransformPoint (float x, float y, float z) {
			return position + rotation * new Vector3 (x, y, z);
		}

		// Degrees, about the local axes.
		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void LookAt (Transform target) {
			LookAt (target.position, Vector3.up);
		}

		public void LookAt (Transform target, Vector3 worldUp) {
			LookAt (target.position, worldUp);
		}

		public void LookAt (Vector3 worldPosition, Vector3 worldUp) {
			rotation = Quaternion.LookRotation (worldPosition - position, worldUp);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 position { get { return transform.position; } }
	}

	// A sphere: two colliders touch when their centres are closer than their radii added.
	public class Collider : Component {
		public float radius = .5f;
	}

	public class Material {
		public Color color;
	}

	public class GUIText : Component {
		public string text;
		public Material material = new Material ();
	}

	public class ParticleAnimator : Component {
		Color[] colors = new Color[5];
		// Handed out and taken in as a copy, as in Unity.
		public Color[] colorAnimation { get { return (Color[])colors.Clone (); } set { colors = (Color[])value.Clone (); } }
	}

	public static class Time {
		public static float deltaTime { get { return .02f; } }
	}

	public static class Screen {
		public static bool showCursor = true;
	}

	public enum KeyCode { Space = 32 }

	public static class Input {
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static HashSet<object> pressed = new HashSet<object> ();

		public static float GetAxis (string axisName) {
			return GetAxisRaw (axisName);
		}

		public static float GetAxisRaw (string axisName) {
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}

		public static bool GetMouseButtonDown (int button) {
			return pressed.Contains (button);
		}

		public static bool GetKeyDown (KeyCode key) {
			return pressed.Contains (key);
		}

		// For the host, not Unity API: hold an axis at a value.
		public static void SetAxis (string axisName, float value) {
			axes[axisName] = value;
		}

		// For the host, not Unity API: a mouse button (int) or a KeyCode, down for the next frame.
		public static void Press (object buttonOrKey) {
			pressed.Add (buttonOrKey);
		}
	}

	// For the host, not Unity API: the scene's live objects and the frame loop.
	public static class Scene {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static HashSet<GameObject> doomed = new HashSet<GameObject> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		// An object that is only cloned, never found or updated.
		public static GameObject Prefab (string name) {
			GameObject prefab = new GameObject (name);
			objects.Remove (prefab);
			return prefab;
		}

		public static void Frame () {
			foreach (MonoBehaviour script in Scripts ()) {
				if (!script.started) {
					script.started = true;
					script.Call ("Start");
				}
			}
			foreach (GameObject o in objects) {
				Rigidbody body = o.GetComponent<Rigidbody> ();
				if (body) {
					o.transform.position += body.velocity * Time.deltaTime;
				}
			}
			Collider[] colliders = objects.Select (o => o.GetComponent<Collider> ()).Where (c => c != null).ToArray ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (Vector3.Distance (a.transform.position, b.transform.position) < a.radius + b.radius && now.Add ((a, b)) && !touching.Contains ((a, b))) {
						a.gameObject.Broadcast ("OnTriggerEnter", b);
						b.gameObject.Broadcast ("OnTriggerEnter", a);
					}
				}
			}
			touching = now;
			foreach (MonoBehaviour script in Scripts ()) {
				if (script.started) {
					script.Call ("Update");
				}
			}
			foreach (GameObject o in doomed) {
				objects.Remove (o);
				o.gone = true;
				o.components.ForEach (c => c.gone = true);
			}
			doomed.Clear ();
			Input.pressed.Clear ();
		}

		static MonoBehaviour[] Scripts () {
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
		}

		public static void Clear () {
			objects.Clear ();
			doomed.Clear ();
			touching.Clear ();
			Input.axes.Clear ();
			Input.pressed.Clear ();
		}
	}
}
