// Stand-in for the SecurityPlayerPrefs plug-in: stores the strings through the engine stand-in's
// PlayerPrefs (the plug-in's encryption is not rebuilt).
using UnityEngine;

public static class SecurityPlayerPrefs {
	public static string GetString (string key, string default_value){
		return PlayerPrefs.GetString (key, default_value);
	}
	public static void SetString (string key, string value){
		PlayerPrefs.SetString (key, value);
	}
	public static void Save (){
		PlayerPrefs.Save ();
	}
}
