/*
 * Holds the battle level texts and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class battle_script : MonoBehaviour {
	public Text[] battle_lv_text;
}
