/*
 * Static access to the scene's GameScript, set in GameScript.Awake and null before that.
 */
using UnityEngine;

public class h : MonoBehaviour {


	public static GameScript script = null;
}
