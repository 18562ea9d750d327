/*
 * Turns a breakable world object into a hit target: each trigger contact from an attack collider
 * subtracts player damage, and at zero or below the object is deactivated and pays out experience,
 * quest progress and either money or inventory items. Hit points are only filled from the shared
 * stats table on the first hit after an enable, so OnEnable must run object_reset for a reused
 * object to start over. Drops flow from the death branch through item_get, which picks a pair of
 * drop_source entries per slot, into item_get_test for inventory placement and item_get_sub for
 * the shown icon. Game state is read and written through the h.script references.
 */
using UnityEngine;

public class object_script : MonoBehaviour {
	public int object_num;
	public GameObject hp_bar;
	public GameObject hp_frame;
	public SpriteRenderer hp_grade_frame;
	public float hp;
	public int safe_num;
	private Animator object_anim;
	/// <summary>
	/// Zero until the first attack hit after an enable; it gates hit point initialization and keeps
	/// the hp frame visible when the player walks away after hitting.
	/// </summary>
	private int first_attack;

	// Use this for initialization
	void Start () {
		// object_reset fetches the Animator itself instead of using this cached field, because
		// OnEnable runs before Start on the first activation.
		object_anim = gameObject.GetComponent<Animator> ();
	}

	void OnEnable()
	{
		// Runs on every activation, so a deactivated object brought back starts with a hidden
		// frame, full bar and the first-hit state cleared.
		object_reset ();
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.CompareTag ("attack_col"))
		{
			// On the first hit hp is set to max_hp before damage is applied, so leftover hp from
			// an earlier life is never used.
			if(first_attack == 0)
			{
				if(object_num == 39)
				{
					h.script._world.ui_enter (29);
					h.script._world.safe_broke = safe_num;
				}
				hp = h.script._all_stats.object_arr [object_num].max_hp;
				hp_frame.SetActive (true);
				gameObject.GetComponent<Animator>().enabled = true;
				hp_grade_frame.sprite = h.script._world.object_hpbar_frame [h.script._all_stats.object_arr [object_num].grade];
				first_attack = 1;
			}
			
			// Integer Random.Range excludes the upper bound, so crit_test is 0 to 29 and values
			// below 5 give a 5 in 30, one in six, critical chance.
			int crit_test = Random.Range (0, 30);
			if(crit_test < 5){
				h.script._player_stats.effectsound_play(7);
				// Base damage is attack plus the skill level of slot 1 times atklevelplus plus
				// item attack; a critical triples it and uses larger flat bonuses. Example: base
				// 10 at player level 5 with fever deals 30 + 110 = 140.
				hp -= (h.script._player_stats.player_atk + h.script._player_stats.atklevelplus*h.script._player_stats.player_arr[1].player_skilllevel + h.script._player_stats.itemeffect_atk) * 3;
				if(h.script._world.fever_onoff){
					hp -= 100 + h.script._player_stats.player_level*2;
				}
				if(h.script._player_stats.atk_plus_onoff == 1){
					hp -= 200 + h.script._player_stats.player_level*2;
				}
			}
			else{
				h.script._player_stats.effectsound_play(6);
				// A normal hit deals base damage once, fever adds 40 plus level and the attack
				// buff adds 100 plus level; base 10 at level 5 with the buff deals 10 + 105 = 115.
				hp -= (h.script._player_stats.player_atk + h.script._player_stats.atklevelplus*h.script._player_stats.player_arr[1].player_skilllevel + h.script._player_stats.itemeffect_atk) * 1;
				if(h.script._world.fever_onoff){
					hp -= 40 + h.script._player_stats.player_level*1;
				}
				if(h.script._player_stats.atk_plus_onoff == 1){
					hp -= 100 + h.script._player_stats.player_level*1;
				}
			}
			//quest
			h.script._quest.quest_plus(0,1);
			
			object_anim.SetTrigger("attack_col");
			// Bar width is the remaining hp over max_hp, for example 30 of 120 gives a scale of
			// 0.25.
			hp_bar.transform.localScale = new Vector2 (hp / h.script._all_stats.object_arr [object_num].max_hp, hp_bar.transform.localScale.y);
			if(hp <= 0)
			{
				h.script._player_stats.effectsound_play(8);
				Vector3 vector_now = h.script._player.atk_spot.transform.position;
				Instantiate (h.script._player.effect_broken, vector_now, Quaternion.identity);
				Instantiate (h.script._player.effect_field_coin, vector_now, Quaternion.identity);
				// Deactivating here does not stop this method; the payout below still runs, and
				// the next enable passes through object_reset.
				gameObject.SetActive (false);
				if(h.script._player_stats.itemeffect_exp == true){
					// The experience item effect multiplies the reward by 1.2, so a base of 10
					// grants 12; check_player_level then handles any level up.
					h.script._player_stats.player_exp += h.script._all_stats.object_arr[object_num].exp*1.2f;
				}
				else{
					h.script._player_stats.player_exp += h.script._all_stats.object_arr[object_num].exp;
				}
				h.script._player_stats.check_player_level();
				if(object_num == 39)
				{
					//quest
					h.script._quest.quest_plus(23,1);
					
					int rand_gold = Random.Range(0, 100);
					
					// rand_gold is 0 to 99 and 11 of those values are at most 10, giving an 11
					// percent diamond reward of 2, or 4 with the masic effect; otherwise gold from
					// 50 to 49999 is granted.
					if(rand_gold <= 10){
						if(h.script._player_stats.itemeffect_masic == false){
							h.script._world.effect(6);
							h.script._world.dia+=2;
							h.script._world.anim_effect_01.SetTrigger ("text");
							h.script._world.effect_text.text = string.Format ("<color=lime>+ 2 </color>diamonds");
						}
						else{
							h.script._world.effect(6);
							h.script._world.dia+=4;
							h.script._world.anim_effect_01.SetTrigger ("text");
							h.script._world.effect_text.text = string.Format ("<color=lime>+ 4 </color>diamonds");
						}
					}
					else{
						h.script._world.effect(5);
						int rand_gold_real = Random.Range(50, 50000);
						h.script._world.gold += rand_gold_real;
						h.script._world.anim_effect_01.SetTrigger ("text");
						h.script._world.effect_text.text = string.Format ("<color=lime>+ {0} </color>gold", Currency.currency(rand_gold_real));
					}
					h.script._world.check_moneyData();
				}
				else{
					//quest
					if(object_num == 19 || object_num == 28 || object_num == 29) //쥐
					{
						// Kills of the listed object numbers advance quest counters 5 to 9, one
						// counter per group; numbers not listed advance none of them.
						h.script._quest.quest_plus(5,1);
					}
					else if(object_num == 7 || object_num == 41) //은나게
					{
						h.script._quest.quest_plus(6,1);
					}
					else if(object_num == 1 || object_num == 2 || object_num == 4 || object_num == 40 || object_num == 42) //견공
					{
						h.script._quest.quest_plus(7,1);
					}
					else if(object_num == 33 || object_num == 38) //스캐빅
					{
						h.script._quest.quest_plus(8,1);
					}
					else if(object_num == 35 || object_num == 36) //보노보노
					{
						h.script._quest.quest_plus(9,1);
					}
					// Items drop only while the carried weight is below the capacity of the cart
					// in use; at or above it system text 0 is shown and nothing is added.
					if(h.script._world.player_weight < h.script._all_stats.cart_arr[h.script._world.use_cart].weight){
						h.script._world.effect(3);
						// Every item slot is hidden first so icons from an earlier kill do not
						// linger, then the first drop_num slots are filled and shown.
						for(int i = 0; i < h.script._world.itemget_object.Length; i++){
							h.script._world.itemget_object[i].SetActive(false);
						}
						for(int j=0; j < h.script._all_stats.object_arr[object_num].drop_num; j++ ){
							item_get(j);
							h.script._world.itemget_object[j].SetActive(true);
						}
					}
					else{
						h.script._world.effect_systemtext(0);
					}
				}
				// Inventory and weight are refreshed after both kinds of payout.
				h.script._world.check_inven();
				h.script._world.check_weight();
				//quest
				h.script._quest.quest_plus(28,1);
			}
		}
		else if(col.gameObject.CompareTag ("Player"))
		{
			hp_frame.SetActive(true);
			hp_grade_frame.sprite = h.script._world.object_hpbar_frame [h.script._all_stats.object_arr [object_num].grade];
		}
	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.CompareTag ("Player")) {
			if(first_attack == 0)
			{
				hp_frame.SetActive(false);
			}
		}
	}
	
	public void object_reset(){
		first_attack = 0;
		hp_frame.SetActive(false);
		hp_bar.transform.localScale = new Vector2 (1, hp_bar.transform.localScale.y);
		gameObject.GetComponent<Animator>().enabled = false;
	}
	
	/// <summary>
	/// Slot a reads drop_source[2a] as the item id and drop_source[2a+1] as the upper bound of its
	/// count; slot 2 uses entries 4 and 5. Values above 4 fill nothing.
	/// </summary>
	void item_get(int a){
		switch (a) {
		case 0 :
			item_get_test(0,1,0);
			h.script._world.itemget_object [0].GetComponent<UnityEngine.UI.Image> ().sprite = h.script._all_stats.source_arr [h.script._all_stats.object_arr [object_num].drop_source [0]].sprite;
			item_get_sub(0,0);
			break;
		case 1 :
			item_get_test(2,3,1);
			h.script._world.itemget_object [1].GetComponent<UnityEngine.UI.Image> ().sprite = h.script._all_stats.source_arr [h.script._all_stats.object_arr [object_num].drop_source [2]].sprite;
			item_get_sub(1,2);
			break;
		case 2 :
			item_get_test(4,5,2);
			h.script._world.itemget_object [2].GetComponent<UnityEngine.UI.Image> ().sprite = h.script._all_stats.source_arr [h.script._all_stats.object_arr [object_num].drop_source [4]].sprite;
			item_get_sub(2,4);
			break;
		case 3 :
			item_get_test(6,7,3);
			h.script._world.itemget_object [3].GetComponent<UnityEngine.UI.Image> ().sprite = h.script._all_stats.source_arr [h.script._all_stats.object_arr [object_num].drop_source [6]].sprite;
			item_get_sub(3,6);
			break;
		case 4 :
			item_get_test(8,9,4);
			h.script._world.itemget_object [4].GetComponent<UnityEngine.UI.Image> ().sprite = h.script._all_stats.source_arr [h.script._all_stats.object_arr [object_num].drop_source [8]].sprite;
			item_get_sub(4,8);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Replaces the slot's icon with sprite_up when the dropped item equals item0 or item1 of the
	/// upgrade entry for any current machine level; otherwise the sprite set in item_get stays.
	/// </summary>
	void item_get_sub(int a, int b){//스프라이트 교체 함수
		for(int i=0; i < h.script._world.machine_level.Length; i++){
			if(h.script._all_stats.object_arr[object_num].drop_source[b] == h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[i]].item0 || h.script._all_stats.object_arr[object_num].drop_source[b] == h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[i]].item1){
				h.script._world.itemget_object[a].GetComponent<UnityEngine.UI.Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[b]].sprite_up;
			}
		}
	}
	/// <summary>
	/// a indexes the item id, b the count bound and c the drop text. The scan first looks for an
	/// occupied slot holding the same item and stacks onto it; a new slot is only sought once the
	/// scan reaches the last index without a match, and then the first slot with stats 0 receives
	/// the item. With no empty slot, system text 1 is shown.
	/// </summary>
	void item_get_test(int a, int b, int c){
		for(int i=0;i < h.script._inven_stats.inven_arr.Length; i++){
			if(h.script._inven_stats.inven_arr[i].stats == 1){//이미 인벤토리에 칸이 차 있을 때
				if(h.script._inven_stats.inven_arr[i].item == h.script._all_stats.object_arr[object_num].drop_source[a]){//인벤토리에 같은 아이템이 있을 때
					// Random.Range(1, n + 1) returns 1 to n inclusive, so a bound of 3 adds 1, 2
					// or 3.
					int rand = Random.Range(1, (h.script._all_stats.object_arr[object_num].drop_source[b]+1));//그 아이템의 드롭퍼센트 만큼 개수를 추가시킨다.
					h.script._inven_stats.inven_arr[i].item_num += rand;
					//drop text
					h.script._world.itemget_text[c].text = rand.ToString();
					break;
				}
				else if(i == (h.script._inven_stats.inven_arr.Length-1)){
					// Reached at the last index when the last slot holds a different item; earlier
					// empty slots are still searched from the start.
					for(int j=0 ; j< h.script._inven_stats.inven_arr.Length ; j++){
						if(h.script._inven_stats.inven_arr[j].stats == 0)
						{
							int rand = Random.Range(1, (h.script._all_stats.object_arr[object_num].drop_source[b]+1));
							if(rand > 0){
								h.script._inven_stats.inven_arr[j].stats = 1;
								h.script._inven_stats.inven_arr[j].item = h.script._all_stats.object_arr[object_num].drop_source[a];
								h.script._inven_stats.inven_arr[j].item_num += rand;
								//drop text
								h.script._world.itemget_text[c].text = rand.ToString();
							}
							break;
						}
						else if(j == (h.script._inven_stats.inven_arr.Length-1)){
							h.script._world.effect_systemtext(1);//인벤토리에 공간이 없습니다
						}
					}
				}
			}
			else if(i == (h.script._inven_stats.inven_arr.Length-1)){//인벤토리에 아이템이 없으면
				// Reached when the last slot is empty and no earlier slot matched; the first empty
				// slot in the array is used, not necessarily the last one.
				for(int j=0 ; j< h.script._inven_stats.inven_arr.Length ; j++){
					if(h.script._inven_stats.inven_arr[j].stats == 0)
					{
						int rand = Random.Range(1, (h.script._all_stats.object_arr[object_num].drop_source[b]+1));
						if(rand > 0){
							h.script._inven_stats.inven_arr[j].stats = 1;
							h.script._inven_stats.inven_arr[j].item = h.script._all_stats.object_arr[object_num].drop_source[a];
							h.script._inven_stats.inven_arr[j].item_num += rand;
							//drop text
							h.script._world.itemget_text[c].text = rand.ToString();
						}
						break;
					}
					else if(j == (h.script._inven_stats.inven_arr.Length-1)){
						h.script._world.effect_systemtext(1);//인벤토리에 공간이 없습니다
					}
				}
			}
		}
	}
}
