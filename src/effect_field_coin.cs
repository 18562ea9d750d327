/*
 * Activates a random 6 to 15 of its coin children, then destroys itself after five seconds.
 */
using UnityEngine;

public class effect_field_coin : MonoBehaviour {
	public GameObject[] field_coin;
	// Use this for initialization
	void Start () {
		int field_object_num = Random.Range (6, 16);
		for (int i = 0; i < field_object_num; i++) {
			field_coin [i].SetActive (true);
		}
		Destroy (gameObject,5f);

	}
	

}
