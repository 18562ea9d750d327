/*
 * Turns each typed line into one step of the scene. A line can run a number of frames, print an
 * object's public state, or call a named method on every component of a named object; a contact
 * method is also delivered back to the other object. Objects are looked up by name, first through
 * GameObject.Find and then through Engine.live. A method's argument is converted by reflection to
 * the type of its first parameter. After each command that does not throw, Engine.run_starts runs,
 * and any scene named in SceneManager.requested is loaded.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Does Unity's part for the game: loads the scene asked for and turns typed commands into the
/// calls that a player's presses, contacts and passing time make.
/// </summary>
public static class host {
	/// <summary>
	/// Method names treated as a contact between two objects. For these, send checks the pair first
	/// and then calls the method on both sides.
	/// </summary>
	static readonly string[] contacts = { "OnTriggerEnter2D", "OnTriggerExit2D", "OnCollisionEnter2D" };

	public static void load (string scene){
		// The request is cleared before building, so a request left from the previous scene
		// neither stops the frame loop in run nor triggers another load.
		SceneManager.requested = null;
		scenes.load (scene);
	}

	public static GameObject find (string name){
		// Engine.live is searched only when GameObject.Find returns null, and the first object
		// with a matching name wins. Null comes back when neither finds the name.
		return GameObject.Find (name) ?? Engine.live.FirstOrDefault (go => go.name == name);
	}

	/// <summary>Runs one typed command; false once the program should end.</summary>
	public static bool run (string line){
		// A null separator array splits on any whitespace, and empty entries are dropped. So "
		// game  x " gives the two words "game" and "x".
		string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		if (words [0] == "quit") return false;
		if (words [0] == "frame") {
			// "frame 5" runs up to five frames and a bare "frame" runs one. int.Parse throws on a
			// non-number, which Main prints as an error.
			int n = words.Length > 1 ? int.Parse (words [1]) : 1;
			// The loop stops as soon as a scene change is requested, so the load below happens
			// before any further frame runs.
			for (int i = 0; i < n && SceneManager.requested == null; i++) Engine.frame ();
		} else if (words [0] == "show" && words.Length > 1) {
			GameObject go = find (words [1]);
			if (go == null) Console.WriteLine ("error: no object " + words [1]);
			else show (go);
		} else if (words.Length > 1) {
			// Any other command of two or more words is <object> <method> [arg]. A third word
			// becomes the argument, and any later words are ignored.
			GameObject go = find (words [0]);
			if (go == null) Console.WriteLine ("error: no object " + words [0]);
			else if (!go.activeInHierarchy) Console.WriteLine ("error: " + words [0] + " is not active");
			else if (!send (go, words [1], words.Length > 2 ? words [2] : null))
				Console.WriteLine ("error: " + words [0] + " has no method " + words [1]);
		} else {
			Console.WriteLine ("error: unknown command " + line);
		}
		// Reached after every branch, errors included, so a call that requests a scene gets it
		// loaded before the next command.
		Engine.run_starts ();
		if (SceneManager.requested != null) load (SceneManager.requested);
		return true;
	}

	/// <summary>Calls the method on the object's scripts; a contact reaches both objects, as in Unity.</summary>
	static bool send (GameObject go, string method, string arg){
		// The argument is first looked up as an object name. If no object has that name, other
		// stays null and the word is passed on as text or a number.
		GameObject other = arg == null ? null : find (arg);
		if (other != null && contacts.Contains (method)) {
			// Unity sends no contact with an inactive object, and a trigger collider gets no collisions.
			if (!other.activeInHierarchy) return true;
			if (method == "OnCollisionEnter2D" && (trigger (go) || trigger (other))) return true;
		}
		// done is true if either side had the method. The second call passes this object's name as
		// its argument, so convert resolves it back to go. For example, "player OnTriggerEnter2D
		// spot_47" calls player's handler with spot_47, then spot_47's handler with player.
		bool done = call (go, method, arg, other);
		if (other != null && contacts.Contains (method)) done |= call (other, method, go.name, go);
		return done;
	}

	static bool trigger (GameObject go){
		Collider2D col = go.GetComponent<Collider2D> ();
		return col != null && col.isTrigger;
	}

	static bool call (GameObject go, string method, string arg, GameObject other){
		bool done = false;
		foreach (Component c in go.GetComponents<Component> ()) {
			// A method with no parameters is looked for when no argument was typed, and one with
			// one parameter otherwise. Every component that has it is called, so two scripts with
			// the same method both run.
			MethodInfo m = Engine.find (c.GetType (), method, arg == null ? 0 : 1);
			if (m == null) continue;
			object[] args = arg == null ? new object[0] : new object[] { convert (m.GetParameters () [0].ParameterType, arg, go, other) };
			Engine.call (c, method, args);
			done = true;
		}
		return done;
	}

	/// <summary>
	/// Turns the typed word into the parameter's type. Floats parse with the invariant culture, so
	/// "0.5" means one half on any machine.
	/// </summary>
	static object convert (Type type, string arg, GameObject go, GameObject other){
		if (type == typeof(int)) return int.Parse (arg);
		if (type == typeof(float)) return float.Parse (arg, CultureInfo.InvariantCulture);
		if (type == typeof(GameObject)) return other;
		// A Collider2D parameter gets the other object's collider. One is added if it has none,
		// and the added collider stays on that object for later commands.
		if (type == typeof(Collider2D)) return other.GetComponent<Collider2D> () ?? other.AddComponent<Collider2D> ();
		if (type == typeof(Collision2D)) return new Collision2D (other);
		if (type == typeof(PointerEventData))
			return new PointerEventData { position = go.transform.position + new Vector3 (float.Parse (arg, CultureInfo.InvariantCulture), 0) };
		// Any other parameter type receives the word unchanged.
		return arg;
	}

	/// <summary>The engine's base parts, whose name, gameObject, transform and enabled show leaves out.</summary>
	static readonly Type[] bases = { typeof(UnityEngine.Object), typeof(Component), typeof(Behaviour) };

	/// <summary>Prints whether the object is active, where it is, and its parts' public values.</summary>
	public static void show (GameObject go){
		Console.WriteLine (string.Format ("{0}: {1}, at {2}", go.name, go.activeInHierarchy ? "active" : "inactive", go.transform.position));
		foreach (Component c in go.GetComponents<Component> ()) {
			// Transform is skipped because the header line already prints the position.
			if (c is Transform) continue;
			Console.WriteLine ("  " + c.GetType ().Name);
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public))
				if (!bases.Contains (f.DeclaringType))
					Console.WriteLine (string.Format ("    {0} = {1}", f.Name, text (f.GetValue (c), 0)));
			foreach (PropertyInfo p in c.GetType ().GetProperties (BindingFlags.Instance | BindingFlags.Public))
				if (!bases.Contains (p.DeclaringType))
					Console.WriteLine (string.Format ("    {0} = {1}", p.Name, text (p.GetValue (c), 0)));
		}
	}

	static string text (object value, int depth){
		// A destroyed Unity object compares equal to null through Unity's overloaded ==, so it
		// prints as null rather than by name.
		if (value == null || value is UnityEngine.Object o && o == null) return "null";
		if (value is UnityEngine.Object named) return named.name;
		// Strings and value types print directly. They are tested before IEnumerable, so a string
		// never prints as a list of characters.
		if (value is string || value.GetType ().IsPrimitive || value.GetType ().IsValueType) return Convert.ToString (value, CultureInfo.InvariantCulture);
		if (value is IEnumerable list) return "[" + string.Join (", ", list.Cast<object> ().Select (v => text (v, depth + 1))) + "]";
		// Plain objects are expanded at depth 0 and 1 and print as "..." deeper down, while lists
		// and values at any depth still print. For example, machine_arr at depth 0 expands each
		// machine at depth 1 and prints its num array at depth 2.
		if (depth > 1) return "...";
		return "{" + string.Join (", ", value.GetType ().GetFields ().Select (f => f.Name + "=" + text (f.GetValue (value), depth + 1))) + "}";
	}
}
