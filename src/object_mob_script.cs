/*
 * Breakable field object that takes damage from attack colliders and grants exp and item drops
 * when its hp reaches zero. Hp and the health bar are set up on the first hit from object_arr
 * data, and OnEnable clears that state so a reactivated object starts over. Damage combines player
 * attack, skill level and item bonus, tripled on a random critical, plus flat fever and
 * attack-boost extras. On death item_get places each drop through item_get_test, which stacks onto
 * a matching inventory slot or claims an empty one, and item_get_sub swaps in the upgrade sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class object_mob_script : MonoBehaviour {
	public int object_num;
	public GameObject hp_bar;
	public GameObject hp_frame;
	public SpriteRenderer hp_grade_frame;
	public float hp;
	private Animator object_anim;
	/// <summary>
	/// 0 until the first attack hit; hp is loaded from object_arr only on that hit.
	/// </summary>
	private int first_attack;
	// Use this for initialization
	void Start () {
		object_anim = gameObject.GetComponent<Animator> ();
	}

	void OnEnable(){
		// Hp is not restored here but on the next first hit, since first_attack returns to 0.
		object_reset ();
	}

	public void object_reset(){
		first_attack = 0;
		hp_frame.SetActive (false);
		hp_bar.transform.localScale = new Vector2 (1, hp_bar.transform.localScale.y);
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.CompareTag ("attack_col")) {


			if (first_attack == 0) {
				hp = h.script._all_stats.object_arr [object_num].max_hp;
				hp_frame.SetActive (true);
				hp_grade_frame.sprite = h.script._world.object_hpbar_frame [h.script._all_stats.object_arr [object_num].grade];
				first_attack = 1;
			}
			// Range(0, 30) gives 0 to 29, so values below 5 make a critical 5 times in 30, one in
			// six.
			int crit_test= Random.Range (0, 30);
			if (crit_test < 5) {
				h.script._player_stats.effectsound_play (7);
				// Base damage is tripled, e.g. atk 10, skill level 2, atklevelplus 5 and item
				// bonus 0 give 20, so 60; the fever and boost extras below are flat, not tripled.
				hp -= (h.script._player_stats.player_atk
					+ h.script._player_stats.player_arr [1].player_skilllevel * h.script._player_stats.atklevelplus + h.script._player_stats.itemeffect_atk)
					* 3;
				if (h.script._world.fever_onoff) {
					hp -= (100 + h.script._player_stats.player_level * 2);
				}

				if (h.script._player_stats.atk_plus_onoff == 1) {
					hp -= (200 + h.script._player_stats.player_level * 2);
				}
			} else {
				h.script._player_stats.effectsound_play (6);
				hp -= h.script._player_stats.player_atk + h.script._player_stats.player_arr [1].player_skilllevel * h.script._player_stats.atklevelplus + h.script._player_stats.itemeffect_atk;
				if (h.script._world.fever_onoff) {
					hp -= (40  + h.script._player_stats.player_level*1);
				}
				if (h.script._player_stats.atk_plus_onoff == 1) {
					hp -= (100 + h.script._player_stats.player_level*1);
				}
			}
			// Quest 0 counts every hit, lethal or not.
			h.script._quest.quest_plus (0, 1);

			if (object_num == 46 || object_num ==45 || object_num ==43) {
				int anim_test = Random.Range (0, 10);
				// Values 0 to 6 pick attack_col, 7 hits in 10; the rest play attack_col1.
				if (anim_test <= 6) {
					object_anim.SetTrigger ("attack_col");
				} else {
					object_anim.SetTrigger ("attack_col1");
				}
			} else {
				object_anim.SetTrigger ("attack_col");
			}

			// The bar scales by remaining over max hp, e.g. 30 of 120 sets x to 0.25.
			hp_bar.transform.localScale = new Vector2 (hp / h.script._all_stats.object_arr [object_num].max_hp, hp_bar.transform.localScale.y);
			if (hp <= 0) {
				h.script._player_stats.effectsound_play (8);
				Vector3 effect_pos = h.script._player.atk_spot.transform.position;
				Instantiate (h.script._player.effect_broken, effect_pos, Quaternion.identity);
				// Deactivation does not stop this method, so the rewards below are still granted.
				gameObject.SetActive (false);
				h.script._player_stats.player_exp += h.script._all_stats.object_arr [object_num].exp;

				h.script._player_stats.check_player_level ();
				// Object 44 starts fever instead of dropping items.
				if (object_num == 44) {
					h.script._world.start_fever ();
					h.script._quest.quest_plus (16, 1);
				} else if (h.script._world.player_weight < h.script._all_stats.cart_arr [h.script._world.use_cart].weight) {
					h.script._world.effect (3);
					// All drop icons are hidden first, then one per drop is filled and shown;
					// item_get fills slots 0 to 4 only.
					for (int i = 0; i < h.script._world.itemget_object.Length; i++) {
						h.script._world.itemget_object [i].SetActive (false);
					}
					for (int i = 0; i < h.script._all_stats.object_arr [object_num].drop_num; i++) {
						item_get (i);
						h.script._world.itemget_object [i].SetActive (true);
					}
				} else {
					h.script._world.effect_systemtext (0);
				}
				h.script._world.check_inven ();
				h.script._world.check_weight ();
				h.script._quest.quest_plus (28, 1);

				// Object 45 opens the ending screen and stores Ending_complete as 1, which
				// intro_script reads on its next Start.
				if (object_num == 45) {
					h.script._world.effect_refresh ();
					h.script._world.ui_enter (35);
					singletone.Instance.ending_complete = 1;
					SecurityPlayerPrefs.SetString("Ending_complete", singletone.Instance.ending_complete.ToString());
					SecurityPlayerPrefs.Save();
				}
			}
		} else if (col.gameObject.CompareTag ("Player")) {
			// The player walking in shows the hp frame; leaving hides it again only if the object
			// was never hit.
			hp_frame.SetActive (true);
			hp_grade_frame.sprite = h.script._world.object_hpbar_frame [h.script._all_stats.object_arr [object_num].grade];
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.CompareTag ("Player")) {
			if(first_attack==0)
				hp_frame.SetActive (false);
		}
	}
	/// <summary>
	/// drop_source holds pairs per slot: index 2*slot is the item id and 2*slot+1 its maximum
	/// count, e.g. slot 2 reads indexes 4 and 5 and writes itemget_text 2.
	/// </summary>
	void item_get(int slot){
		switch(slot)
		{
		case 0:
			item_get_test (0, 1,0);
			h.script._world.itemget_object [0].GetComponent<Image> ().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[0]].sprite;
			item_get_sub (0, 0);
			break;
		case 1:
			item_get_test (2, 3,1);
			h.script._world.itemget_object [1].GetComponent<Image> ().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[2]].sprite;
			item_get_sub (1, 2);
			break;
		case 2:
			item_get_test (4, 5,2);
			h.script._world.itemget_object [2].GetComponent<Image> ().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[4]].sprite;
			item_get_sub (2, 4);
			break;
		case 3:
			item_get_test (6, 7,3);
			h.script._world.itemget_object [3].GetComponent<Image> ().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[6]].sprite;
			item_get_sub (3, 6);
			break;
		case 4:
			item_get_test (8, 9,4);
			h.script._world.itemget_object [4].GetComponent<Image> ().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[8]].sprite;
			item_get_sub (4, 8);
			break;

		}
	}

	void item_get_sub(int slot,int item_index){
		for (int j = 0; j < h.script._world.machine_level.Length; j++) {
			// If the dropped item is item0 or item1 of the upgrade entry at any machine's current
			// level, the icon becomes sprite_up.
			if (h.script._all_stats.object_arr [object_num].drop_source [item_index] == h.script._all_stats.machine_upgrade_arr [h.script._world.machine_level [j]].item0 ||
				h.script._all_stats.object_arr [object_num].drop_source [item_index] == h.script._all_stats.machine_upgrade_arr [h.script._world.machine_level [j]].item1) {
				h.script._world.itemget_object [slot].GetComponent<Image> ().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[item_index]].sprite_up;
			}
		}
	}
	void item_get_test(int item_index,int count_index,int text_index){

		// Occupied slots are searched for the same item first; only when the scan reaches the last
		// slot without a match is the first empty slot claimed, so stacking wins. E.g. slots [item
		// 3, empty, empty] and a drop of item 5 reach i = 2, then j = 1 receives item 5.
		for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++) {
			if (h.script._inven_stats.inven_arr [i].stats == 1) {
				if (h.script._inven_stats.inven_arr [i].item == h.script._all_stats.object_arr [object_num].drop_source [item_index]) {
					// The integer max is exclusive, so a bound of 4 gives 1 to 4 through the + 1.
					int num = Random.Range (1, h.script._all_stats.object_arr [object_num].drop_source [count_index] + 1);
					// Adds the rolled count to the stack and shows it in the slot's drop text.
					h.script._inven_stats.inven_arr [i].item_num += num;
					h.script._world.itemget_text [text_index].text = num.ToString ();
					break;
				} else {
					if (i == h.script._inven_stats.inven_arr.Length - 1) {
						for (int j = 0; j < h.script._inven_stats.inven_arr.Length; j++) {
							if (h.script._inven_stats.inven_arr [j].stats == 0) {
								int num = Random.Range (1, h.script._all_stats.object_arr [object_num].drop_source [count_index] + 1);
								if (num > 0) {
									// The empty slot is marked occupied with the dropped item and
									// its rolled count.
									h.script._inven_stats.inven_arr [j].stats = 1;
									h.script._inven_stats.inven_arr [j].item = h.script._all_stats.object_arr [object_num].drop_source [item_index];
									h.script._inven_stats.inven_arr [j].item_num += num;
									h.script._world.itemget_text [text_index].text = num.ToString ();
								}
								break;
							} else {
								if (j == h.script._inven_stats.inven_arr.Length - 1) {
									// Reached only when every slot is occupied and none matched,
									// so nothing is added and system text 1 shows.
									h.script._world.effect_systemtext (1);
								}
							}

						}

					}
				}
			} else {
				// Same empty-slot search when the scan ends on an empty last slot.
				if (i == h.script._inven_stats.inven_arr.Length - 1) {
					for (int j = 0; j < h.script._inven_stats.inven_arr.Length; j++) {
						if (h.script._inven_stats.inven_arr [j].stats == 0) {
							int num = Random.Range (1, h.script._all_stats.object_arr [object_num].drop_source [count_index] + 1);
							if (num > 0) {
								h.script._inven_stats.inven_arr [j].stats = 1;
								h.script._inven_stats.inven_arr [j].item = h.script._all_stats.object_arr [object_num].drop_source [item_index];
								h.script._inven_stats.inven_arr [j].item_num += num;
								h.script._world.itemget_text [text_index].text = num.ToString ();
							}
							break;
						} else {
							if (j == h.script._inven_stats.inven_arr.Length - 1) {
								h.script._world.effect_systemtext (1);
							}
						}

					}

				}
			}
		}
	}
}
