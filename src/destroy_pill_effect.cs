/*
 * Shows machine 1's amount at its current level as two digit sprites, then removes itself after
 * 0.97 seconds.
 */
using UnityEngine;

public class destroy_pill_effect : MonoBehaviour {
	public GameObject[] num;

	// Use this for initialization
	void Start () {
		// Format "00" pads to two digits, e.g. 7 gives "07", shown as 0 then 7.
		string machine_1_num = h.script._all_stats.machine_arr [1].num [h.script._world.machine_level [1]].ToString ("00");

		num [0].GetComponent<SpriteRenderer> ().sprite = h.script._world.num_image 
		[int.Parse(machine_1_num[0].ToString())];
		num [1].GetComponent<SpriteRenderer> ().sprite = h.script._world.num_image 
		[int.Parse(machine_1_num[1].ToString())];


		Destroy (this.gameObject, 0.97f);
	}


}
