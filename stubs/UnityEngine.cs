// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call, and
// the host's plumbing that Unity does (live objects, Awake/OnEnable/Start/Update, messages, timed
// Destroy, Instantiate). No physics, drawing or sound engine: what a player would see is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// These attributes change nothing in this stub, unlike Unity, where they decide which fields
	/// the Inspector shows and saves.
	/// </summary>
	public class SerializeField : Attribute {}
	public class HideInInspector : Attribute {}

	/// <summary>The host's side of the engine: the scene's objects and their calls.</summary>
	public static class Engine {
		public static List<GameObject> live = new List<GameObject> ();
		public static bool loading;
		public static List<KeyValuePair<Object, float>> timed_destroy = new List<KeyValuePair<Object, float>> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		public static void print (string line){
			if (!loading) Console.WriteLine (line);
		}

		/// <summary>A method of the component's class or its bases, public or not.</summary>
		public static MethodInfo find (Type type, string name, int args){
			string key = type.FullName + "." + name + "/" + args;
			if (!methods.TryGetValue (key, out MethodInfo found)) {
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == args);
				methods [key] = found;
			}
			return found;
		}

		public static bool call (Component c, string name, params object[] args){
			MethodInfo m = find (c.GetType (), name, args.Length);
			if (m == null) return false;
			try { m.Invoke (c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw (); }
			return true;
		}

		/// <summary>Awake and OnEnable on each component of an object that has become active.</summary>
		public static void wake (GameObject go){
			if (loading || !go.activeInHierarchy || go.destroyed) return;
			foreach (Component c in go.components.ToArray ())
				if (go.activeInHierarchy) wake (c);
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.activeSelf) wake (child.gameObject);
		}

		/// <summary>Awake the first time, then OnEnable.</summary>
		internal static void wake (Component c){
			if (!c.awoken) { c.awoken = true; call (c, "Awake"); }
			call (c, "OnEnable");
		}

		/// <summary>Ends the scene build: Awake and OnEnable on every active object, then Start.</summary>
		public static void load_done (){
			loading = false;
			foreach (GameObject go in live.ToArray ())
				if (go.transform.parent == null) wake (go);
			run_starts ();
		}

		public static void run_starts (){
			foreach (GameObject go in live.ToArray ())
				foreach (Component c in go.components.ToArray ())
					if (!c.started && c.awoken && go.activeInHierarchy && !go.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) {
						c.started = true;
						call (c, "Start");
					}
		}

		/// <summary>One frame: Start where due, bodies slowed by their drag and moved, Update on every enabled script, timed Destroy.</summary>
		public static void frame (){
			run_starts ();
			foreach (GameObject go in live.ToArray ()) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D> ();
				if (body == null || !go.activeInHierarchy || body.constraints == RigidbodyConstraints2D.FreezePosition) continue;
				body.velocity = body.velocity * (1f / (1f + body.drag * Time.deltaTime));
				go.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			foreach (GameObject go in live.ToArray ())
				foreach (Component c in go.components.ToArray ())
					if (go.activeInHierarchy && !go.destroyed && c.started && (!(c is Behaviour) || ((Behaviour)c).enabled))
						call (c, "Update");
			foreach (var pair in timed_destroy.ToArray ()) {
				timed_destroy.Remove (pair);
				if (pair.Value <= Time.deltaTime) Object.Destroy (pair.Key);
				else timed_destroy.Add (new KeyValuePair<Object, float> (pair.Key, pair.Value - Time.deltaTime));
			}
		}

		/// <summary>Drops every object of the scene, as loading another scene does.</summary>
		public static void clear (){
			foreach (GameObject go in live.ToArray ()) go.destroyed = true;
			live.Clear ();
			timed_destroy.Clear ();
		}

		/// <summary>Takes an object and its children out of the scene: a prefab that Instantiate copies.</summary>
		public static GameObject to_prefab (GameObject go){
			live.Remove (go);
			foreach (Transform child in go.transform.children) to_prefab (child.gameObject);
			return go;
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		static bool gone (Object o){
			return ReferenceEquals (o, null) || o.destroyed || o is Component c && !ReferenceEquals (c.gameObject, null) && c.gameObject.destroyed;
		}
		public static bool operator == (Object a, Object b){
			return gone (a) && gone (b) || ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b){
			return !(a == b);
		}
		public override bool Equals (object o){
			return ReferenceEquals (this, o);
		}
		public override int GetHashCode (){
			return base.GetHashCode ();
		}

		/// <summary>
		/// Destroying a component here takes its whole GameObject and all its children out of the
		/// scene at once, unlike Unity, which removes only that component and finishes any
		/// destruction after the current Update loop.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f){
			if (t > 0f) {
				Engine.timed_destroy.Add (new KeyValuePair<Object, float> (obj, t));
				return;
			}
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go == null) return;
			go.destroyed = true;
			Engine.live.Remove (go);
			foreach (Transform child in go.transform.children.ToArray ()) Destroy (child.gameObject);
		}

		public static Object FindObjectOfType (Type type){
			foreach (GameObject go in Engine.live)
				foreach (Component c in go.components)
					if (type.IsInstanceOfType (c) && go.activeInHierarchy) return c;
			return null;
		}

		/// <summary>A copy of the object and its children, references inside it pointed at the copies.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation){
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object> ();
			GameObject copy = copy_tree (source, null, map);
			foreach (object made in map.Values)
				if (made is Component c && !(made is Transform))
					for (Type t = c.GetType (); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							object v = f.GetValue (c);
							if (v != null && map.TryGetValue (v, out object to)) f.SetValue (c, to);
							else if (v is Array arr && typeof(Object).IsAssignableFrom (arr.GetType ().GetElementType ())) {
								Array fresh = (Array)arr.Clone ();
								for (int i = 0; i < fresh.Length; i++)
									if (fresh.GetValue (i) != null && map.TryGetValue (fresh.GetValue (i), out object el)) fresh.SetValue (el, i);
								f.SetValue (c, fresh);
							}
						}
			copy.transform.position = position;
			Engine.wake (copy);
			return original is GameObject ? copy : map [original] as Object;
		}

		static GameObject copy_tree (GameObject source, Transform parent, Dictionary<object, object> map){
			GameObject copy = new GameObject (parent == null ? source.name + "(Clone)" : source.name);
			copy.tag = source.tag;
			copy.active_self = source.activeSelf;
			copy.transform.parent = parent;
			parent?.children.Add (copy.transform);
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) {
					Component made = c.copy ();
					made.gameObject = copy;
					made.name = copy.name;
					made.awoken = made.started = false;
					copy.components.Add (made);
					map [c] = made;
				}
			foreach (Transform child in source.transform.children) copy_tree (child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active_self = true;
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name = "GameObject"){
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.live.Add (this);
		}

		public bool activeSelf { get { return active_self; } }
		public bool activeInHierarchy { get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Hiding an object calls no OnDisable on its scripts here, unlike Unity, and every change
		/// of state is printed.
		/// </summary>
		public void SetActive (bool value){
			if (value == active_self) return;
			active_self = value;
			Engine.print (string.Format ("[{0} {1}]", name, value ? "shown" : "hidden"));
			if (value) Engine.wake (this);
		}

		public bool CompareTag (string t){
			return tag == t;
		}

		public T GetComponent<T> () where T : class {
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}

		public T[] GetComponents<T> () where T : class {
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			c.name = name;
			components.Add (c);
			if (!Engine.loading && activeInHierarchy) Engine.wake (c);
			return c;
		}

		public static GameObject Find (string name){
			return Engine.live.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}
		internal Component copy (){
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {}

	public class Transform : Component {
		/// <summary>
		/// Positions are independent fields here, so moving a parent leaves its children where they
		/// are, unlike Unity, where children follow their parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		/// <summary>
		/// Assigning parent here does not add the transform to the parent's children list, unlike
		/// Unity's reparenting; copy_tree adds it by hand.
		/// </summary>
		public Transform parent;
		public List<Transform> children = new List<Transform> ();
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y){ this.x = x; this.y = y; }
		public static Vector2 operator * (Vector2 a, float d){ return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v){ return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v){ return new Vector2 (v.x, v.y); }
		public override string ToString (){ return string.Format ("({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		/// <summary>
		/// A very small but nonzero vector is still divided here, where Unity sets it to zero.
		/// </summary>
		public void Normalize (){
			float m = magnitude;
			if (m > 0) { x /= m; y /= m; z /= m; }
		}
		public static Vector3 operator + (Vector3 a, Vector3 b){ return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b){ return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d){ return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString (){ return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1f){ this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString (){ return string.Format ("RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
	}

	public static class Random {
		static System.Random rng = new System.Random ();
		/// <summary>max excluded; max at or below min gives min.</summary>
		public static int Range (int min, int max){
			return max <= min ? min : rng.Next (min, max);
		}
		public static float Range (float min, float max){
			return min + (float)rng.NextDouble () * (max - min);
		}
	}

	public static class Mathf {
		public static float Abs (float f){ return Math.Abs (f); }
	}

	public static class Debug {
		public static void Log (object message){ Engine.print ("log: " + message); }
	}

	public static class Time {
		/// <summary>The fixed length of one of the host's frames, in seconds.</summary>
		public static float deltaTime = 0.02f;
	}

	public static class Application {
		/// <summary>
		/// Prints the link instead of opening it.
		/// </summary>
		public static void OpenURL (string url){ Engine.print ("open link: " + url); }
	}

	/// <summary>Keeps strings in memory and, on Save, in a file beside the program.</summary>
	public static class PlayerPrefs {
		public static string file = Path.Combine (AppContext.BaseDirectory, "playerprefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> all (){
			if (values == null) {
				values = new Dictionary<string, string> ();
				if (File.Exists (file))
					foreach (string line in File.ReadAllLines (file)) {
						int tab = line.IndexOf ('\t');
						if (tab > 0) values [line.Substring (0, tab)] = line.Substring (tab + 1);
					}
			}
			return values;
		}
		public static string GetString (string key, string default_value = ""){
			return all ().TryGetValue (key, out string v) ? v : default_value;
		}
		public static void SetString (string key, string value){ all () [key] = value; }
		public static void Save (){
			File.WriteAllLines (file, all ().Select (kv => kv.Key + "\t" + kv.Value));
		}
		public static void DeleteAll (){
			all ().Clear ();
			Save ();
		}
	}

	public class Sprite : Object {
		public Sprite (string name){ this.name = name; }
	}

	public class AudioClip : Object {
		public AudioClip (string name){ this.name = name; }
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public AudioClip last_played;
		/// <summary>
		/// Nothing plays and volume_scale is ignored: only the clip is remembered, unlike Unity,
		/// which plays it.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volume_scale){
			last_played = clip;
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1);
	}

	/// <summary>Records its triggers and values; a state of state_length seconds starts when it is enabled, and at its end the state's behaviours get OnStateExit.</summary>
	public class Animator : Behaviour {
		public string last_trigger;
		public Dictionary<string, float> floats = new Dictionary<string, float> ();
		public float state_length;
		public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour> ();
		float state_left;

		public void SetTrigger (string trigger){ last_trigger = trigger; }
		public void SetFloat (string key, float value){ floats [key] = value; }
		void OnEnable (){ state_left = state_length; }
		void Update (){
			if (state_left <= 0) return;
			state_left -= Time.deltaTime;
			if (state_left <= 0)
				foreach (StateMachineBehaviour b in behaviours) b.OnStateExit (this, new AnimatorStateInfo (), 0);
		}
	}

	public struct AnimatorStateInfo {}

	public class StateMachineBehaviour : Object {
		public virtual void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){}
	}

	public enum RigidbodyConstraints2D { None, FreezePosition }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float drag;
		public RigidbodyConstraints2D constraints;
		/// <summary>
		/// The force is added straight to velocity, ignoring mass and time step, unlike Unity's
		/// default force mode.
		/// </summary>
		public void AddForce (Vector2 force){ velocity = new Vector2 (velocity.x + force.x, velocity.y + force.y); }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D {}

	public class Collision2D {
		public GameObject gameObject;
		public Collision2D (GameObject other){ gameObject = other; }
	}

	public struct Touch {}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		/// <summary>Reads the file of that name (any ending) from the Resources folder beside the program.</summary>
		public static T Load<T> (string path) where T : TextAsset, new() {
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources");
			string found = Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault ();
			return found == null ? null : new T { name = path, text = File.ReadAllText (found) };
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		string shown = "";
		public string text {
			get { return shown; }
			set {
				if (value == shown) return;
				shown = value;
				// Each change of text is printed as the object's name and the new value; setting
				// the same value again prints nothing.
				Engine.print (gameObject.name + ": " + value);
			}
		}
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The scene last asked for; the host loads it.</summary>
		public static string requested;
		/// <summary>
		/// Nothing is loaded here, unlike Unity: the name is only stored for the host and printed.
		/// </summary>
		public static void LoadScene (string scene_name){
			requested = scene_name;
			Engine.print ("load scene: " + scene_name);
		}
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}
	public interface IDragHandler { void OnDrag (PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown (PointerEventData eventData); }
}
