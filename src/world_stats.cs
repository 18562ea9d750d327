/*
 * Keeps the running values of the player and the world and the UI bound to them. Start loads each
 * value through SecurityPlayerPrefs with the scene's value as default, then runs the check_
 * methods once to refresh texts and visibility. Most check_ methods write their values back and
 * save. Update counts attack, fever, attack-bonus and change timers, and drains the companion's
 * food and water until it falls. The remaining methods switch panels, play effects and sounds, and
 * settle the dice bet, reading other components through h.script.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Etc.Classes.Lang;

/// <summary>
/// The state of the world: money, health, the companion, time; shows them, saves and loads them,
/// and runs the screens, effects and sounds that the other scripts call.
/// </summary>
public class world_stats : MonoBehaviour {
	public int gold;
	public int dia;
	public int drug;
	public float generator;
	public float player_HP;
	public int zombie_food;
	public int zombie_water;
	public int[] zombie_stats;	//[0] 주인님 상태, 7 = 쓰러짐
	/// <summary>
	/// 1 while a change timer runs; Update clears it zombie_change_time seconds after
	/// start_zombie_change.
	/// </summary>
	public int zombie_change_ing;
	public int zombie_change_group;
	public int vaccine_playAD;
	public int use_cart;
	/// <summary>
	/// playerGPS indexes minimap_point in check_minimee. playerGPS_target is set by spot_script.
	/// </summary>
	public int playerGPS;
	public int playerGPS_target;
	public int time_stats;	//3 = 노을
	public int chr_attackstop;
	public int chr_movestats;
	public int attack_on;
	public int trash_stauts;
	public int cameralimit_stats;
	public int safe_broke;
	public int tmp_all_sellprice;
	public int[] machine_level;
	public bool fever_onoff;
	/// <summary>
	/// Sum of stacked counts plus one per filled pocket, rebuilt by check_weight.
	/// </summary>
	public float player_weight;

	public GameObject actionbutton_icon;
	public Sprite[] action_icon;
	public Sprite[] num_image;
	public Sprite[] object_hpbar_frame;
	public Animator anim_effect_01;
	public Text effect_text;
	public GameObject[] itemget_object;
	public Text[] itemget_text;

	public Text text_gold;
	public Text text_dia;
	public Text text_drug;
	public Text text_HP;
	public Text text_generator;
	public Text text_zombie_food;
	public Text text_zombie_water;
	public Text text_zombie_stats;
	public Text text_weight;
	public Text text_all_sellprice;
	public Text text_systemtext;
	public Text text_npc_talk;
	public Text text_dice_result;
	public Text[] text_machine;
	public Image dice_face;
	public GameObject[] ui_panel;
	public GameObject[] ui_sub_panel;
	public GameObject[] inven_tab;
	public GameObject btn_feed;
	public GameObject btn_revive;
	public GameObject minimap_marker;
	public GameObject[] minimap_point;
	/// <summary>
	/// Effects by number; then 9 level, 10 damage, 11 success, 12 yum, 13 refresh, 14 system text.
	/// </summary>
	public GameObject[] effect_object;
	public Color[] vaccine_color;
	public AudioClip[] sound;

	public float attack_time = 0.5f;
	public float fever_time = 10f;
	public float zombie_change_time = 60f;
	/// <summary>Seconds in which the companion loses one food and one water.</summary>
	public float hunger_time = 6f;
	/// <summary>
	/// Attack and hunger counters count up to their lengths above, while fever, bonus and change
	/// counters count down from theirs.
	/// </summary>
	private float attack_left;
	private float fever_left;
	/// <summary>
	/// The bonus counter is refilled by adding 1, so the first tick comes one second after the
	/// counter starts and later ticks stay one second apart.
	/// </summary>
	private float atkplus_left = 1f;
	private float zombie_change_left;
	private float hunger_left;
	private Lang lang;

	void Start () {
		// lang_num 1 selects Korean strings, and any other value selects English.
		lang = new Lang ("lang", singletone.Instance.lang_num == 1 ? "Korean" : "English");
		// Each load passes the current field as default, so on a first run the scene's values
		// stay: gold 1000 remains 1000. Values are stored as text, parsed as double and cast back
		// to int or float.
		gold = (int)load ("gold", gold);
		dia = (int)load ("dia", dia);
		drug = (int)load ("drug", drug);
		player_stats ps = h.script._player_stats;
		ps.player_level = (int)load ("player_level", ps.player_level);
		ps.player_exp = (float)load ("player_exp", ps.player_exp);
		ps.level_point = (int)load ("level_point", ps.level_point);
		for (int i = 0; i < ps.player_arr.Length; i++) {
			ps.player_arr [i].player_skilllevel = (int)load ("skill_level" + i, ps.player_arr [i].player_skilllevel);
			ps.player_arr [i].player_skillexp = (float)load ("skill_exp" + i, ps.player_arr [i].player_skillexp);
		}
		use_cart = (int)load ("use_cart", use_cart);
		// Keys carry the index, cart_get0 to cart_get3, one per table entry.
		for (int i = 0; i < h.script._all_stats.cart_arr.Length; i++) {
			h.script._all_stats.cart_arr [i].get = (int)load ("cart_get" + i, h.script._all_stats.cart_arr [i].get);
		}
		for (int i = 0; i < machine_level.Length; i++) {
			machine_level [i] = (int)load ("machine_level" + i, machine_level [i]);
			h.script._all_stats.machine_arr [i].item0_now = (int)load ("machine_item0_" + i, h.script._all_stats.machine_arr [i].item0_now);
			h.script._all_stats.machine_arr [i].item1_now = (int)load ("machine_item1_" + i, h.script._all_stats.machine_arr [i].item1_now);
		}
		player_HP = (float)load ("player_HP", player_HP);
		generator = (float)load ("generator", generator);
		zombie_food = (int)load ("zombie_food", zombie_food);
		zombie_water = (int)load ("zombie_water", zombie_water);
		zombie_stats [0] = (int)load ("zombie_stats0", zombie_stats [0]);
		for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++) {
			inven_stats.inven slot = h.script._inven_stats.inven_arr [i];
			slot.stats = (int)load ("inven_stats" + i, slot.stats);
			slot.item = (int)load ("inven_item" + i, slot.item);
			slot.item_num = (int)load ("inven_num" + i, slot.item_num);
		}
		for (int i = 0; i < h.script._inven_stats.pocket_arr.Length; i++) {
			inven_stats.pocket slot = h.script._inven_stats.pocket_arr [i];
			slot.stats = (int)load ("pocket_stats" + i, slot.stats);
			slot.item = (int)load ("pocket_item" + i, slot.item);
		}
		singletone.Instance.first_time = 1;
		// first_time is saved as 1, so the next run reads it set.
		SecurityPlayerPrefs.SetString ("first_time", "1");
		SecurityPlayerPrefs.Save ();

		// The checks run after loading so the shown texts match the loaded values. check_pocket
		// and check_cart also recompute weight from the loaded use_cart.
		check_moneyData ();
		check_PlayerhelthData ();
		check_zombie_stats ();
		check_inven ();
		check_pocket ();
		check_cart ();
		check_invenprice ();
		check_machine ();
		check_inven_button (0);
		check_minimee ();
		ps.check_player_stats ();
		ps.check_player_level ();
	}

	double load(string key, double now){
		// Uses invariant-culture text. When the key is missing, the default string is the current
		// value itself, so the current value comes back.
		return double.Parse (SecurityPlayerPrefs.GetString (key, now.ToString (CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Only sets the key. Callers follow a group of saves with one SecurityPlayerPrefs.Save.
	/// </summary>
	void save(string key, double value){
		SecurityPlayerPrefs.SetString (key, value.ToString (CultureInfo.InvariantCulture));
	}

	void Update () {
		// 공격 모션이 끝나면 다음 공격 가능
		if (chr_attackstop == 1 || attack_on == 1) {
			attack_left += Time.deltaTime;
			// Once either flag has been set for attack_time, 0.5 s by default, both flags clear
			// and the counter resets.
			if (attack_left >= attack_time) {
				chr_attackstop = 0;
				attack_on = 0;
				attack_left = 0;
			}
		}
		if (fever_onoff) {
			fever_left -= Time.deltaTime;
			if (fever_left <= 0) {
				fever_onoff = false;
			}
		}
		if (h.script._player_stats.atk_plus_onoff == 1) {
			atkplus_left -= Time.deltaTime;
			// Each whole second of bonus lowers atk_plustime by one and lets check_atkplus update.
			// Adding 1 keeps the leftover, so at 1.02 s elapsed the next tick is due at 2 s.
			if (atkplus_left <= 0) {
				atkplus_left += 1f;
				h.script._player_stats.atk_plustime--;
				h.script._player_stats.check_atkplus ();
			}
		}
		if (zombie_change_ing == 1) {
			zombie_change_left -= Time.deltaTime;
			if (zombie_change_left <= 0) {
				zombie_change_ing = 0;
			}
		}
		// 주인님은 배고프고 목마르며, 먹이나 물이 0이 되면 쓰러진다
		if (zombie_stats [0] != 7) {
			hunger_left += Time.deltaTime;
			// Subtracting hunger_time keeps the leftover. With 6 s, food and water each drop by
			// one every 6 s, so 100 food lasts 600 s.
			if (hunger_left >= hunger_time) {
				hunger_left -= hunger_time;
				zombie_food--;
				zombie_water--;
				check_PlayerhelthData ();
				// Either value reaching zero sets stage 7, which stops further draining, and the
				// feed button gives way to revive.
				if (zombie_food <= 0 || zombie_water <= 0) {
					zombie_stats [0] = 7;
					check_zombie_stats ();
					btn_feed.SetActive (false);
					btn_revive.SetActive (true);
				}
			}
		}
	}

	//===========================================================================
	//돈, 체력
	public void Updategold(){
		text_gold.text = Currency.currency (gold);
		save ("gold", gold);
		// Saved at once. check_moneyData calls this and then saves again together with dia and
		// drug.
		SecurityPlayerPrefs.Save ();
	}

	public void check_moneyData(){
		Updategold ();
		text_dia.text = Currency.currency (dia);
		text_drug.text = Currency.currency (drug);
		save ("dia", dia);
		save ("drug", drug);
		SecurityPlayerPrefs.Save ();
	}

	public void check_PlayerhelthData(){
		// HP and generator are floats shown truncated, so 99.7 shows as 99.
		text_HP.text = ((int)player_HP).ToString ();
		text_generator.text = ((int)generator).ToString ();
		text_zombie_food.text = zombie_food.ToString ();
		text_zombie_water.text = zombie_water.ToString ();
		save ("player_HP", player_HP);
		save ("generator", generator);
		save ("zombie_food", zombie_food);
		save ("zombie_water", zombie_water);
		SecurityPlayerPrefs.Save ();
	}

	public void check_zombie_stats(){
		// 7 shows as fallen, and any other value as its stage number.
		text_zombie_stats.text = zombie_stats [0] == 7 ? "fallen" : string.Format ("stage {0}", zombie_stats [0]);
		save ("zombie_stats0", zombie_stats [0]);
		SecurityPlayerPrefs.Save ();
	}

	//===========================================================================
	//인벤토리
	public void check_inven(){
		inven_stats.inven[] slots = h.script._inven_stats.inven_arr;
		for (int i = 0; i < slots.Length; i++) {
			// A used slot whose count is zero or below is emptied before display, so removing
			// items only needs item_num lowered and check_inven called.
			if (slots [i].stats == 1 && slots [i].item_num <= 0) {
				slots [i].stats = 0;
				slots [i].item_num = 0;
			}
			slots [i].inven_object.SetActive (slots [i].stats == 1);
			if (slots [i].stats == 1) {
				// The slot's image is the item's sprite from source_arr, so item must stay within
				// 0 to 49.
				slots [i].inven_object.GetComponent<Image> ().sprite = h.script._all_stats.source_arr [slots [i].item].sprite;
				slots [i].inven_num_text.text = slots [i].item_num.ToString ();
			}
			// All three values are saved for every slot, used or not.
			save ("inven_stats" + i, slots [i].stats);
			save ("inven_item" + i, slots [i].item);
			save ("inven_num" + i, slots [i].item_num);
		}
		SecurityPlayerPrefs.Save ();
	}

	public void check_pocket(){
		for (int i = 0; i < h.script._inven_stats.pocket_arr.Length; i++) {
			inven_stats.pocket slot = h.script._inven_stats.pocket_arr [i];
			slot.pocket_object.SetActive (slot.stats == 1);
			save ("pocket_stats" + i, slot.stats);
			save ("pocket_item" + i, slot.item);
		}
		SecurityPlayerPrefs.Save ();
		// Pockets count toward weight, so this ends by recomputing it.
		check_weight ();
	}

	/// <summary>
	/// The weight is every stacked item and every pocket item; over the cart's capacity the
	/// player slows down.
	/// </summary>
	public void check_weight(){
		// For example, a slot of 12 plus 2 filled pockets weighs 14. Against cart 0's 30,
		// speed_down stays 1, and at 30 or more it drops to 0.5.
		player_weight = 0;
		foreach (inven_stats.inven slot in h.script._inven_stats.inven_arr) {
			if (slot.stats == 1) player_weight += slot.item_num;
		}
		foreach (inven_stats.pocket slot in h.script._inven_stats.pocket_arr) {
			if (slot.stats == 1) player_weight += 1;
		}
		float limit = h.script._all_stats.cart_arr [use_cart].weight;
		text_weight.text = string.Format ("{0}/{1}", player_weight, limit);
		h.script._player_stats.speed_down = player_weight < limit ? 1f : 0.5f;
	}

	public void check_invenprice(){
		tmp_all_sellprice = 0;
		foreach (inven_stats.inven slot in h.script._inven_stats.inven_arr) {
			// Potential sale value, shown but not saved. For example, 10 of item 3 (sell price 8)
			// add 80.
			if (slot.stats == 1) tmp_all_sellprice += h.script._all_stats.source_arr [slot.item].sell_price * slot.item_num;
		}
		text_all_sellprice.text = Currency.currency (tmp_all_sellprice);
	}

	public void clear_inven(){
		foreach (inven_stats.inven slot in h.script._inven_stats.inven_arr) {
			// item is left as it was, since stats 0 alone marks the slot empty.
			slot.stats = 0;
			slot.item_num = 0;
		}
		check_inven ();
		check_weight ();
	}

	//30부터 주머니
	public void drop_inven(int slot){
		// drop_inven(2) empties inventory slot 2, and drop_inven(32) empties pocket 2. Both checks
		// run either way, so both groups are saved.
		if (slot < 30) {
			h.script._inven_stats.inven_arr [slot].stats = 0;
			h.script._inven_stats.inven_arr [slot].item_num = 0;
		} else {
			h.script._inven_stats.pocket_arr [slot - 30].stats = 0;
		}
		check_inven ();
		check_pocket ();
	}

	public void check_inven_button(int tab){
		for (int i = 0; i < inven_tab.Length; i++) {
			inven_tab [i].SetActive (i == tab);
		}
		btn_feed.SetActive (zombie_stats [0] != 7);
		btn_revive.SetActive (zombie_stats [0] == 7);
	}

	//===========================================================================
	//수레, 공장
	public void check_cart(){
		for (int i = 0; i < h.script._player.cart_object.Length; i++) {
			// Only the cart in use is shown. cart_set on the player follows, then weight is
			// recomputed against the new cart's capacity.
			h.script._player.cart_object [i].SetActive (i == use_cart);
		}
		h.script._player.cart_set ();
		check_weight ();
	}

	public void check_machine(){
		for (int i = 0; i < machine_level.Length; i++) {
			// The level indexes machine_upgrade_arr, so levels run 0 to 9. For example, level 2
			// with three and one items stocked shows "Lv.2 3/3 1/3".
			all_stats.machine_upgrade need = h.script._all_stats.machine_upgrade_arr [machine_level [i]];
			text_machine [i].text = string.Format ("Lv.{0} {1}/{2} {3}/{4}", machine_level [i],
				h.script._all_stats.machine_arr [i].item0_now, need.item0_max, h.script._all_stats.machine_arr [i].item1_now, need.item1_max);
		}
	}

	public void Save_machinedata(){
		for (int i = 0; i < machine_level.Length; i++) {
			save ("machine_level" + i, machine_level [i]);
			save ("machine_item0_" + i, h.script._all_stats.machine_arr [i].item0_now);
			save ("machine_item1_" + i, h.script._all_stats.machine_arr [i].item1_now);
		}
		SecurityPlayerPrefs.Save ();
	}

	public void Save_playerdata(){
		player_stats ps = h.script._player_stats;
		save ("player_level", ps.player_level);
		save ("player_exp", ps.player_exp);
		save ("level_point", ps.level_point);
		for (int i = 0; i < ps.player_arr.Length; i++) {
			save ("skill_level" + i, ps.player_arr [i].player_skilllevel);
			save ("skill_exp" + i, ps.player_arr [i].player_skillexp);
		}
		save ("use_cart", use_cart);
		for (int i = 0; i < h.script._all_stats.cart_arr.Length; i++) {
			save ("cart_get" + i, h.script._all_stats.cart_arr [i].get);
		}
		SecurityPlayerPrefs.Save ();
	}

	//===========================================================================
	//화면
	public void ui_enter(int n){
		for (int i = 0; i < ui_panel.Length; i++) {
			// Shows only panel n. Any n outside 0 to 35, such as ui_clear's -1, hides all of them.
			ui_panel [i].SetActive (i == n);
		}
	}

	public void ui_enter_with_talk(int n){
		ui_enter (n);
		// The talk key follows the panel number, so ui_enter_with_talk(5) reads npc_talk_5.
		text_npc_talk.text = lang.getString ("npc_talk_" + n);
	}

	public void ui_enter_with_sound(int n){
		ui_enter (n);
		sound_play (1);
	}

	public void ui_sub_enter(int n){
		for (int i = 0; i < ui_sub_panel.Length; i++) {
			ui_sub_panel [i].SetActive (i == n);
		}
	}

	public void ui_clear(){
		ui_enter (-1);
	}

	public void check_minimee(){
		minimap_marker.transform.position = minimap_point [playerGPS].transform.position;
	}

	//===========================================================================
	//효과, 소리
	public void sound_play(int n){
		// Plays on this object's own AudioSource, which the scene adds to the world object.
		// PlayOneShot lets sounds overlap.
		GetComponent<AudioSource> ().PlayOneShot (sound [n], 1f);
	}

	public void effect(int n){
		// Switching off first means a repeat call passes through an inactive-to-active change
		// again, even while the effect is already showing.
		effect_object [n].SetActive (false);
		effect_object [n].SetActive (true);
	}

	public void effect_level(){
		effect (9);
	}

	public void effect_damage(){
		effect (10);
	}

	public void effect_success(){
		effect (11);
	}

	public void effect_yum(){
		effect (12);
	}

	public void effect_refresh(){
		effect (13);
	}

	public void vaccine_effect_color(int n){
		// Tints effect 2 with vaccine n's color, n from 0 to 3.
		effect_object [2].GetComponent<SpriteRenderer> ().color = vaccine_color [n];
	}

	public void effect_systemtext(int n){
		text_systemtext.text = lang.getString ("systemtext_" + n);
		effect (14);
	}

	//===========================================================================
	//시간
	public void start_fever(){
		fever_onoff = true;
		fever_left = fever_time;
	}

	public void start_zombie_change(int group){
		zombie_change_group = group;
		zombie_change_ing = 1;
		zombie_change_left = zombie_change_time;
	}

	public string timestring_return(int seconds){
		// 125 seconds gives "2:05".
		return string.Format ("{0}:{1:00}", seconds / 60, seconds % 60);
	}

	//===========================================================================
	//이벤트
	/// <summary>
	/// The dice animation's end settles the bet: the price is taken, and a 4, 5 or 6 pays back twice.
	/// </summary>
	public void cookie_result_event(){
		// The stake is picked by store_stats.target_num_cookie, so index 1 stakes 500.
		int price = h.script._all_stats.cookie_price_arr [h.script._store_stats.target_num_cookie];
		gold -= price;
		// Integer Random.Range excludes its upper bound, so face is 1 to 6. For example, staking
		// 500 and rolling 5 ends at +500, while rolling 2 ends at -500.
		int face = Random.Range (1, 7);
		dice_face.sprite = num_image [face];
		if (face >= 4) {
			gold += price * 2;
			effect_success ();
			text_dice_result.text = string.Format ("{0}: <color=lime>+ {1} </color>gold", face, Currency.currency (price));
		} else {
			text_dice_result.text = string.Format ("{0}: <color=red>- {1} </color>gold", face, Currency.currency (price));
		}
		// Shows and saves the new gold along with dia and drug.
		check_moneyData ();
	}

	public void watch_AD_vaccine(){
		// Starts the advertisement through the AD component.
		h.script._AD.play_AD ();
	}
}
