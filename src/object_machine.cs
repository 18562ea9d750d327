/*
 * Machine struck by the player's attack collider: machine 0 adds gold and machine 1 adds drug,
 * each by the machine_arr amount at its current level, while any other number adds 30 generator
 * and rechecks player health. Each hit plays the trigger animation, a random sound and
 * attack_effect at the player's attack spot.
 */
using UnityEngine;

public class object_machine : MonoBehaviour {
	public int machine_num;
	private Animator object_anim;
	public GameObject attack_effect;
	// Use this for initialization
	void Start () {
		object_anim = gameObject.GetComponent<Animator> ();
	}



	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.CompareTag ("attack_col")) {
			object_anim.SetTrigger ("attack_col");
			if (machine_num == 0) {
				h.script._world.gold += h.script._all_stats.machine_arr [0].num [h.script._world.machine_level [0]];
				random_soundeffect ();
				Vector3 effect_pos = h.script._player.atk_spot.transform.position;
				Instantiate (attack_effect, effect_pos, Quaternion.identity);
			} else if (machine_num == 1) {
				h.script._world.drug += h.script._all_stats.machine_arr [1].num [h.script._world.machine_level [1]];
				random_soundeffect ();
				Vector3 effect_pos = h.script._player.atk_spot.transform.position;
				Instantiate (attack_effect, effect_pos, Quaternion.identity);
			} else {
				h.script._world.generator += 30;
				random_soundeffect ();
				Vector3 effect_pos = h.script._player.atk_spot.transform.position;
				Instantiate (attack_effect, effect_pos, Quaternion.identity);
				h.script._world.check_PlayerhelthData ();
			}
		}
		// Runs for every collider that enters, not only attack hits.
		h.script._world.check_moneyData ();
	}



	void random_soundeffect(){
		// Range(0, 3) yields 0 to 2, so sound 7 plays one time in three and sound 6 otherwise.
		int sound_test = Random.Range (0, 3);
		if (sound_test == 0) {
			h.script._player_stats.effectsound_play (7);
		} else {
			h.script._player_stats.effectsound_play (6);
		}
	}
}
