using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts a scene through the host, as a fresh install would, and plays it by typed commands.
/// </summary>
public class play {
	protected static world_stats world { get { return h.script._world; } }
	protected static player_stats stats { get { return h.script._player_stats; } }
	protected static inven_stats inven { get { return h.script._inven_stats; } }
	protected static all_stats data { get { return h.script._all_stats; } }

	/// <summary>Loads the scene on a fresh install, with the saved values given as key, value pairs.</summary>
	protected static void start (string scene = "Mainplay", params string[] saved){
		PlayerPrefs.DeleteAll ();
		for (int i = 0; i < saved.Length; i += 2) PlayerPrefs.SetString (saved [i], saved [i + 1]);
		singletone.Instance = new singletone ();
		Social.localUser = new LocalUser ();
		host.load (scene);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected static string run (params string[] lines){
		TextWriter before = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			foreach (string line in lines) host.run (line);
		} finally {
			Console.SetOut (before);
		}
		return printed.ToString ();
	}

	protected static GameObject find (string name){
		return host.find (name);
	}

	protected static string text (string name){
		return find (name).GetComponent<Text> ().text;
	}

	protected static bool shown (string name){
		return find (name).activeInHierarchy;
	}

	protected static string last_sound (string name){
		return find (name).GetComponent<AudioSource> ().last_played.name;
	}

	protected static void fill (int slot, int item, int count){
		inven.inven_arr [slot].stats = 1;
		inven.inven_arr [slot].item = item;
		inven.inven_arr [slot].item_num = count;
	}

	protected static void pocket (int slot, int item){
		inven.pocket_arr [slot].stats = 1;
		inven.pocket_arr [slot].item = item;
	}

	/// <summary>Hits the object with the attack collider until it breaks; what that printed.</summary>
	protected static string break_object (string name){
		string printed = "";
		while (shown (name)) printed += run (name + " OnTriggerEnter2D atk");
		return printed;
	}
}
