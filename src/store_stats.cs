/*
 * Runs the buttons of the shop, inventory, vaccine, machine and trade panels. All game state is
 * read and changed through h.script (_world, _all_stats, _inven_stats, _player_stats, _quest).
 * This class itself keeps only the index selected on each panel. Each click_target_* method hides
 * the previously selected highlight object, shows the new one and stores its index. The matching
 * buy, sell or use method later acts on that stored index, so the selection must come before the
 * action. For target_num_inven, values 0–29 address inven_arr and values 30 and up address
 * pocket_arr at index minus 30.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class store_stats : MonoBehaviour {
	/// <summary>
	/// Highlight objects for each panel. Every target_num_* field indexes its matching array and
	/// starts from the Inspector value, which must be a valid index because the first click
	/// deactivates it.
	/// </summary>
	public GameObject[] target_inven;
	public GameObject[] target_status;
	public GameObject[] target_sot;
	public GameObject[] target_bank;
	public GameObject[] target_map;
	public GameObject[] target_cookie;
	/// <summary>
	/// Indexes both target_cookie and _all_stats.cookie_price_arr.
	/// </summary>
	public int target_num_cookie;
	public GameObject[] target_vaccine;
	public int target_num_vaccine;

	/// <summary>
	/// Below 30 means a slot of inven_arr, which sell_junkshop requires. 30 or more means
	/// pocket_arr[target_num_inven - 30], which the pocket methods require.
	/// </summary>
	public int target_num_inven;
	public int target_num_pocket;

	public int target_num_status;
	/// <summary>
	/// Set to "max" or "3 point" by click_target_status.
	/// </summary>
	public Text text_price_status;

	public int target_num_sot;
	public Text text_price_sot;
	/// <summary>
	/// Shows "buy", "-" or "change", chosen by check_sot_button.
	/// </summary>
	public Text text_button_sot;

	public int target_num_bank;

	/// <summary>
	/// Index into list_store_arr of the entry currently shown. The store2, stall and magicstore
	/// indices below work the same way on their own arrays.
	/// </summary>
	public int target_num_store;
	public Text text_price_store;
	public int target_num_store2;
	public Text text_price_store2;
	public int target_num_stall;
	public Text text_price_stall;
	public int target_num_magicstore;
	public Text text_price_magicstore;

	public int target_num_map;

	[Serializable]
	public class list_store {
		public GameObject target;
		public int item_num;
	}

	[SerializeField]
	public list_store[] list_store_arr;

	/// <summary>
	/// Same shape as list_store_arr for the other three shops.
	/// </summary>
	public list_store[] list_store2_arr;
	public list_store[] list_stall_arr;
	public list_store[] list_magicstore_arr;

	//===========================================================================
	public void click_target_store(int a)
	{
		h.script._world.sound_play (2);
		// The old entry is switched off before the new one is switched on, so one entry stays
		// visible even when a equals the current index.
		list_store_arr [target_num_store].target.SetActive (false);
		list_store_arr [a].target.SetActive (true);
		target_num_store = a;

		// The price label shows the selected item's buy_price, formatted by Currency.currency.
		text_price_store.text = Currency.currency (h.script._all_stats.item_arr[list_store_arr[target_num_store].item_num].buy_price);
	}

	public void buy_store_item()
	{
		// Gold is checked first. Only then are the pockets scanned for the first slot whose stats
		// is 0, and gold is deducted only once such a slot is found.
		if(h.script._world.gold >= h.script._all_stats.item_arr[list_store_arr[target_num_store].item_num].buy_price){
			for (int i = 0; i < h.script._inven_stats.pocket_arr.Length; i++) {
				if (h.script._inven_stats.pocket_arr [i].stats == 0) {
					h.script._world.gold -= h.script._all_stats.item_arr[list_store_arr[target_num_store].item_num].buy_price;
					h.script._world.Updategold();

					// stats 1 marks the slot as filled, and item records the item_arr index, which
					// btn_use_pocket later switches on.
					h.script._inven_stats.pocket_arr[i].stats = 1;
					h.script._inven_stats.pocket_arr[i].item = list_store_arr[target_num_store].item_num;

					h.script._world.check_pocket ();
					h.script._world.effect_success ();
					h.script._world.sound_play (11);
					break;
				} else if (i == h.script._inven_stats.pocket_arr.Length - 1) {
					// Reached only when the last slot is also full. Because the loop breaks on the
					// first free slot, this message shows at most once. With 4 slots all full, it
					// fires at i == 3 and no gold is taken.
					h.script._world.effect_systemtext (2);
				}
			}
		} else {
			// Code 13 is the message used for every gold shortfall in this class.
			h.script._world.effect_systemtext (13);
		}
	}

	//===========================================================================
	public void click_target_store2(int a)
	{
		h.script._world.sound_play (2);
		list_store2_arr [target_num_store2].target.SetActive (false);
		list_store2_arr [a].target.SetActive (true);
		target_num_store2 = a;

		text_price_store2.text = Currency.currency (h.script._all_stats.item_arr[list_store2_arr[target_num_store2].item_num].buy_price);
	}

	public void buy_store2_item()
	{
		// Same flow as buy_store_item, applied to list_store2_arr and target_num_store2.
		if(h.script._world.gold >= h.script._all_stats.item_arr[list_store2_arr[target_num_store2].item_num].buy_price){
			for (int i = 0; i < h.script._inven_stats.pocket_arr.Length; i++) {
				if (h.script._inven_stats.pocket_arr [i].stats == 0) {
					h.script._world.gold -= h.script._all_stats.item_arr[list_store2_arr[target_num_store2].item_num].buy_price;
					h.script._world.Updategold();

					h.script._inven_stats.pocket_arr[i].stats = 1;
					h.script._inven_stats.pocket_arr[i].item = list_store2_arr[target_num_store2].item_num;

					h.script._world.check_pocket ();
					h.script._world.effect_success ();
					h.script._world.sound_play (11);
					break;
				} else if (i == h.script._inven_stats.pocket_arr.Length - 1) {
					h.script._world.effect_systemtext (2);
				}
			}
		} else {
			h.script._world.effect_systemtext (13);
		}
	}

	//===========================================================================
	public void click_target_cookie(int a)
	{
		h.script._world.sound_play (2);
		target_cookie [target_num_cookie].SetActive (false);
		target_cookie [a].SetActive (true);
		target_num_cookie = a;
	}

	public void buy_cookie()
	{
		// Only checks gold against cookie_price_arr. Nothing is deducted here; the purchase
		// continues through ui_enter(0) when time_stats is below 3.
		if (h.script._world.gold >= h.script._all_stats.cookie_price_arr [target_num_cookie]) {
			if (h.script._world.time_stats < 3) {
				h.script._world.ui_enter (0);
			} else {
				// Code 17 is also the message for the time check in buy_map_teleport.
				h.script._world.effect_systemtext (17);
			}
		} else {
			h.script._world.effect_systemtext (13);
		}
	}
	//===========================================================================
	public void click_target_stall(int a)
	{
		h.script._world.sound_play (2);
		list_stall_arr [target_num_stall].target.SetActive (false);
		list_stall_arr [a].target.SetActive (true);
		target_num_stall = a;
		text_price_stall.text = Currency.currency (h.script._all_stats.item_arr[list_stall_arr[target_num_stall].item_num].buy_price);
	}

	public void buy_stall_item()
	{
		// Same flow as buy_store_item, applied to list_stall_arr and target_num_stall.
		if(h.script._world.gold >= h.script._all_stats.item_arr[list_stall_arr[target_num_stall].item_num].buy_price){
			for (int i = 0; i < h.script._inven_stats.pocket_arr.Length; i++) {
				if (h.script._inven_stats.pocket_arr [i].stats == 0) {
					h.script._world.gold -= h.script._all_stats.item_arr[list_stall_arr[target_num_stall].item_num].buy_price;
					h.script._world.Updategold();

					h.script._inven_stats.pocket_arr[i].stats = 1;
					h.script._inven_stats.pocket_arr[i].item = list_stall_arr[target_num_stall].item_num;

					h.script._world.check_pocket ();
					h.script._world.effect_success ();
					h.script._world.sound_play (11);
					break;
				} else if (i == h.script._inven_stats.pocket_arr.Length - 1) {
					h.script._world.effect_systemtext (2);
				}
			}
		} else {
			h.script._world.effect_systemtext (13);
		}
	}
	//===========================================================================
	public void click_target_magicstore(int a)
	{
		h.script._world.sound_play (2);
		list_magicstore_arr [target_num_magicstore].target.SetActive (false);
		list_magicstore_arr [a].target.SetActive (true);
		target_num_magicstore = a;

		text_price_magicstore.text = Currency.currency (h.script._all_stats.item_arr[list_magicstore_arr[target_num_magicstore].item_num].buy_price);
	}

	public void buy_magicstore_item()
	{
		// Pays in dia instead of gold, still against item_arr buy_price. The balance is refreshed
		// through check_moneyData, and a shortfall shows code 10 as every dia check here does.
		if(h.script._world.dia >= h.script._all_stats.item_arr[list_magicstore_arr[target_num_magicstore].item_num].buy_price){
			for (int i = 0; i < h.script._inven_stats.pocket_arr.Length; i++) {
				if (h.script._inven_stats.pocket_arr [i].stats == 0) {
					h.script._world.dia -= h.script._all_stats.item_arr[list_magicstore_arr[target_num_magicstore].item_num].buy_price;
					h.script._world.check_moneyData();

					h.script._inven_stats.pocket_arr[i].stats = 1;
					h.script._inven_stats.pocket_arr[i].item = list_magicstore_arr[target_num_magicstore].item_num;

					h.script._world.check_pocket ();
					h.script._world.effect_success ();
					h.script._world.sound_play (11);
					break;
				} else if (i == h.script._inven_stats.pocket_arr.Length - 1) {
					h.script._world.effect_systemtext (2);
				}
			}
		} else {
			h.script._world.effect_systemtext (10);
		}
	}
	//===========================================================================
	public void click_target_status(int a)
	{
		h.script._world.sound_play (2);
		target_status [target_num_status].SetActive (false);
		target_status [a].SetActive (true);
		target_num_status = a;
		// The label is fixed text. It reads "max" once the selected player entry's skill level has
		// reached max_skilllevel, and "3 point" otherwise.
		if(h.script._player_stats.player_arr[a].player_skilllevel >= h.script._player_stats.player_arr[a].max_skilllevel){
			text_price_status.text = "max";
		}else{
			text_price_status.text = "3 point";
		}
	}

	public void upgrade_status()
	{
		// Passes the stored index on unchanged; this class does no cost or cap check for the
		// upgrade.
		h.script._player_stats.btn_stats_up (target_num_status);
	}
	//===========================================================================
	public void buy_pub_item()
	{
		// Uses the fixed item_arr entry 28 for the price. The heal is a flat 10 HP rather than
		// that item's effect value.
		if(h.script._world.gold >= h.script._all_stats.item_arr[28].buy_price){
			h.script._world.gold -= h.script._all_stats.item_arr[28].buy_price;
			h.script._world.Updategold();
			h.script._world.player_HP += 10;
			h.script._world.check_PlayerhelthData();
			h.script._world.effect_yum();
		}else{
			h.script._world.effect_systemtext (13);
		}
	}
	//===========================================================================
	public void sellall_junkshop()
	{
		// Refreshes tmp_all_sellprice from the current inventory before the inventory is cleared
		// below.
		h.script._world.check_invenprice ();
		for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++) {
			// Before clearing, the stack size of five specific item ids is credited to quests
			// 11–15.
			if (h.script._inven_stats.inven_arr [i].stats == 1) {
				if(h.script._inven_stats.inven_arr [i].item == 9){
					h.script._quest.quest_plus(11, h.script._inven_stats.inven_arr [i].item_num);
				}else if(h.script._inven_stats.inven_arr [i].item == 20){
					h.script._quest.quest_plus(12, h.script._inven_stats.inven_arr [i].item_num);
				}else if(h.script._inven_stats.inven_arr [i].item == 26){
					h.script._quest.quest_plus(13, h.script._inven_stats.inven_arr [i].item_num);
				}else if(h.script._inven_stats.inven_arr [i].item == 32){
					h.script._quest.quest_plus(14, h.script._inven_stats.inven_arr [i].item_num);
				}else if(h.script._inven_stats.inven_arr [i].item == 44){
					h.script._quest.quest_plus(15, h.script._inven_stats.inven_arr [i].item_num);
				}
			}
		}

		// The payout is the summed price times player_level. For example, a summed price of 1200
		// at level 3 adds 3600 gold.
		h.script._world.gold += h.script._world.tmp_all_sellprice * h.script._player_stats.player_level;
		// Must come after the price and quest reads above, since both depend on the inventory
		// contents.
		h.script._world.clear_inven ();
		// Effects and sound play only when the inventory was worth something. The second
		// check_invenprice then refreshes the total for the emptied inventory.
		if (h.script._world.tmp_all_sellprice > 0) {
			h.script._world.effect_success ();
			h.script._world.sound_play (11);
			h.script._world.Updategold();
		}
		h.script._world.check_invenprice ();
		// Quest 27 is credited on every call, even when nothing was sold.
		h.script._quest.quest_plus(27, 1);
	}

	public void sell_junkshop()
	{
		// Only an inventory slot (index below 30) that is filled can be sold. The price comes from
		// source_arr rather than item_arr: sell_price × item_num × player_level. For example, 50 ×
		// 4 × level 2 gives 400 gold.
		if (target_num_inven < 30 && h.script._inven_stats.inven_arr [target_num_inven].stats == 1) {
			h.script._world.gold += (h.script._all_stats.source_arr [h.script._inven_stats.inven_arr [target_num_inven].item].sell_price) 
				* h.script._inven_stats.inven_arr [target_num_inven].item_num * h.script._player_stats.player_level;
			// Emptying sets stats to 0 and item_num to 0; the item field is left as it was.
			h.script._inven_stats.inven_arr [target_num_inven].stats = 0;
			h.script._inven_stats.inven_arr [target_num_inven].item_num = 0;
			h.script._world.effect_success ();
			h.script._world.sound_play (11);
			h.script._world.Updategold();

			h.script._world.check_inven ();
			h.script._world.check_weight ();
		}

	    // Runs whether or not a slot was sold.
	    h.script._quest.quest_plus(27, 1);
		h.script._world.check_invenprice ();
	}
	//===========================================================================
	public void click_target_sot(int a)
	{
		h.script._world.sound_play (2);
		target_sot [target_num_sot].SetActive (false);
		target_sot [a].SetActive (true);
		target_num_sot = a;

		// Refreshes the price and button labels for the newly selected cart.
		check_sot_button ();
	}

	public void check_sot_button ()
	{
		// Three states. Not owned (get 0) shows open_price and "buy". Owned and equal to use_cart
		// shows "0" and "-". Owned but not in use shows "0" and "change".
		if (h.script._all_stats.cart_arr [target_num_sot].get == 0) {
			text_price_sot.text = Currency.currency((int)h.script._all_stats.cart_arr [target_num_sot].open_price);
			text_button_sot.text = "buy";
		}else if(target_num_sot == h.script._world.use_cart){
			text_price_sot.text = "0";
			text_button_sot.text = "-";
		}else{
			text_price_sot.text = "0";
			text_button_sot.text = "change";
		}
	}

	public void buy_sot_item()
	{
		// A cart with get 0 is bought with dia, marked get 1 and put in use at once. A cart with
		// get 1 is only switched to, at no cost, when it is not already in use.
		if (h.script._all_stats.cart_arr [target_num_sot].get == 0) {
			if (h.script._world.dia >= h.script._all_stats.cart_arr[target_num_sot].open_price) {
				// The comparison uses open_price as stored, but the deduction casts it to int,
				// which drops any fractional part.
				h.script._world.dia -= (int)h.script._all_stats.cart_arr[target_num_sot].open_price;
				h.script._world.check_moneyData();
				h.script._all_stats.cart_arr [target_num_sot].get = 1;
				h.script._world.use_cart = target_num_sot;
				h.script._world.check_cart ();
				h.script._world.effect_success ();
				h.script._quest.quest_plus(21, 1);
				h.script._world.sound_play (11);

				h.script._GPGS.Achievement ("ACHIEVEMENT_ID_CART");
			} else {
				h.script._world.effect_systemtext (10);
			}
		} else if (h.script._all_stats.cart_arr [target_num_sot].get == 1) {
			if (h.script._world.use_cart != target_num_sot) {
				h.script._world.use_cart = target_num_sot;
				h.script._world.effect_success ();
				h.script._world.check_cart ();
				h.script._world.sound_play (9);
			}
		}
		// The labels are refreshed and player data is saved on every call, including when nothing
		// changed.
		check_sot_button ();
		h.script._world.Save_playerdata ();
	}

	//===========================================================================
	public void click_target_map(int a)
	{
		h.script._world.sound_play (2);
		// Every map entry is switched off, not just the previous selection.
		for(int i = 0; i < target_map.Length; i++){
			target_map [i].SetActive (false);
		}

		target_map [a].SetActive (true);
		target_num_map = a;
	}

	public void home_teleport()
	{
		// Refuses with code 3 when playerGPS already equals 22, the value this method sets.
		// Otherwise it moves the player and sets that value, with no cost.
		if (h.script._world.playerGPS != 22) {
			h.script._player.move_spot (77);
			h.script._world.playerGPS = 22;

			h.script._world.check_minimee ();
			h.script._world.effect (0);
		} else {
			h.script._world.effect_systemtext (3);
		}
	}

	public void buy_map_teleport()
	{
		// Time state 3 or later blocks travel, matching the buy_cookie check, which refuses
		// anything from 3 on.
		if (h.script._world.time_stats < 3) {
			// The selected map index is compared directly with playerGPS, because each case below
			// sets playerGPS to its own index.
			if (h.script._world.playerGPS != target_num_map) {
				// The 6 checked here matches the 6 that teleport_bought deducts.
				if (h.script._world.dia >= 6) {
					// Each map index 0–10 pairs with its own move_spot argument. An index outside
					// 0–10 matches no case, so nothing is charged or moved, but check_minimee
					// still runs.
					switch (target_num_map) {
					case 0:
						h.script._player.move_spot (47);
						h.script._world.playerGPS = 0;
						teleport_bought ();
						break;
					case 1:
						h.script._player.move_spot (46);
						h.script._world.playerGPS = 1;
						teleport_bought ();
						break;
					case 2:
						h.script._player.move_spot (48);
						h.script._world.playerGPS = 2;
						teleport_bought ();
						break;
					case 3:
						h.script._player.move_spot (52);
						h.script._world.playerGPS = 3;
						teleport_bought ();
						break;
					case 4:
						h.script._player.move_spot (70);
						h.script._world.playerGPS = 4;
						teleport_bought ();
						break;
					case 5:
						h.script._player.move_spot (58);
						h.script._world.playerGPS = 5;
						teleport_bought ();
						break;
					case 6:
						h.script._player.move_spot (62);
						h.script._world.playerGPS = 6;
						teleport_bought ();
						break;
					case 7:
						h.script._player.move_spot (60);
						h.script._world.playerGPS = 7;
						teleport_bought ();
						break;
					case 8:
						h.script._player.move_spot (56);
						h.script._world.playerGPS = 8;
						teleport_bought ();
						break;
					case 9:
						h.script._player.move_spot (64);
						h.script._world.playerGPS = 9;
						teleport_bought ();
						break;
					case 10:
						h.script._player.move_spot (68);
						h.script._world.playerGPS = 10;
						teleport_bought ();
						break;
					}
					h.script._world.check_minimee ();
				} else {
					// A dia shortfall opens ui_enter(23) instead of showing a system message.
					h.script._world.ui_enter (23);
				}
			} else {
				h.script._world.effect_systemtext (3);
			}
		} else {
			h.script._world.effect_systemtext (17);
		}
	}

	/// <summary>
	/// Shared by every successful case of buy_map_teleport: charges 6 dia, refreshes the balance,
	/// credits quest 10 and plays effect 0.
	/// </summary>
	private void teleport_bought()
	{
		h.script._world.dia -= 6;
		h.script._world.check_moneyData ();
		h.script._quest.quest_plus(10, 1);
		h.script._world.effect (0);
	}
	//===========================================================================
	//치료제
	public void click_target_vaccine(int a)
	{
		h.script._world.sound_play (2);
		target_vaccine [target_num_vaccine].SetActive (false);
		target_vaccine [a].SetActive (true);
		target_num_vaccine = a;
	}

	public void make_vaccine()
	{
		// Checks run in order: zombie_stats[0] is not 7 (the state btn_revive_pocket requires),
		// then gold, drug, generator at 400 or more, and no change already in progress. Each
		// failing check shows its own message code.
		if (h.script._world.zombie_stats [0] != 7) {
			if (h.script._world.gold >= h.script._all_stats.vaccine_arr [target_num_vaccine].gold) {
				if (h.script._world.drug >= h.script._all_stats.vaccine_arr [target_num_vaccine].drug) {
					if (h.script._world.generator >= 400) {
						if (h.script._world.zombie_change_ing == 0) {
							// Costs are deducted only after every check has passed. generator is
							// reduced by a float 400.
							h.script._world.ui_clear ();
							h.script._world.gold -= h.script._all_stats.vaccine_arr [target_num_vaccine].gold;
							h.script._world.drug -= h.script._all_stats.vaccine_arr [target_num_vaccine].drug;
							h.script._world.generator -= 400f;
							h.script._world.Updategold();
							h.script._world.check_moneyData();
							h.script._world.check_PlayerhelthData();

							// The chosen vaccine index becomes the change group and is passed on
							// to start the change and set the effect colour.
							h.script._world.zombie_change_group = target_num_vaccine;
							h.script._world.start_zombie_change (target_num_vaccine);
							h.script._world.vaccine_effect_color (target_num_vaccine);
							h.script._quest.quest_plus(22, 1);

							switch(target_num_vaccine){
							case 0:
								h.script._GPGS.Achievement ("ACHIEVEMENT_ID_VACCINE_0");
								break;
							case 1:
								h.script._GPGS.Achievement ("ACHIEVEMENT_ID_VACCINE_1");
								break;
							case 2:
								h.script._GPGS.Achievement ("ACHIEVEMENT_ID_VACCINE_2");
								break;
							case 3:
								h.script._GPGS.Achievement ("ACHIEVEMENT_ID_VACCINE_3");
								break;
							}

							// Counts vaccines made. Starting from 0, the first three calls raise
							// it to 1, 2 and 3. On the fourth call, 3 is above 2, so
							// watch_AD_vaccine runs instead. This method never resets the counter.
							if (h.script._world.vaccine_playAD <= 2) {
								h.script._world.vaccine_playAD ++;
							} else {
								h.script._world.watch_AD_vaccine ();
							}
							h.script._world.effect (2);
						} else {
							h.script._world.effect_systemtext (18);
						}
					} else {
						h.script._world.effect_systemtext (20);
					}
				} else {
					h.script._world.effect_systemtext (14);
				}
			} else {
				h.script._world.effect_systemtext (13);
			}
		} else {
			h.script._world.effect_systemtext (8);
		}
	}
	//===========================================================================
	//========================================
	//획득 공장
	public void btn_machine_upgrade(int a)
	{
		// Looks for any filled slot holding either required item for machine a's current level. If
		// one is found, btn_machine_upgrade_sub runs once to deposit from all matching slots. The
		// refresh and machine save run on every call.
		for(int i = 0; i < h.script._inven_stats.inven_arr.Length; i++){
			if (h.script._inven_stats.inven_arr [i].stats == 1) {
				if(h.script._inven_stats.inven_arr[i].item == h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0
					|| h.script._inven_stats.inven_arr[i].item == h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1){
					h.script._world.sound_play(4);
					btn_machine_upgrade_sub (a);
					break;
				}
			}
		}
		h.script._world.check_inven();
		h.script._world.check_weight();
		h.script._world.check_machine();
		h.script._world.Save_machinedata();
	}

	void btn_machine_upgrade_sub(int a)
	{
		// Level 9 is the cap. The requirement row in machine_upgrade_arr is chosen by the
		// machine's current level.
		if (h.script._world.machine_level [a] < 9) {
			for(int i = 0; i < h.script._inven_stats.inven_arr.Length; i++){
				if(h.script._inven_stats.inven_arr[i].stats == 1){
					if(h.script._inven_stats.inven_arr[i].item == h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0
						&& h.script._all_stats.machine_arr[a].item0_now < h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max){
						// A deposit takes at most the remaining need. If the whole stack fits, it
						// is added and the slot is emptied. Otherwise only the shortfall is taken:
						// with item0_max 50, item0_now 30 and a stack of 35, the stack drops to 15
						// and item0_now becomes 50.
						if (h.script._inven_stats.inven_arr [i].item_num <= h.script._all_stats.machine_upgrade_arr [h.script._world.machine_level [a]].item0_max - h.script._all_stats.machine_arr [a].item0_now) {
							h.script._all_stats.machine_arr [a].item0_now += h.script._inven_stats.inven_arr [i].item_num;
							h.script._inven_stats.inven_arr [i].stats = 0;
							h.script._inven_stats.inven_arr [i].item_num = 0;
						}else{
							h.script._inven_stats.inven_arr[i].item_num -= h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max - h.script._all_stats.machine_arr[a].item0_now;
							h.script._all_stats.machine_arr[a].item0_now = h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max;
						}
					}
					// Same rule for the second required item, checked on the same slot after the
					// first deposit.
					if(h.script._inven_stats.inven_arr[i].item == h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1
						&& h.script._all_stats.machine_arr[a].item1_now < h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max){
						if (h.script._inven_stats.inven_arr [i].item_num <= h.script._all_stats.machine_upgrade_arr [h.script._world.machine_level [a]].item1_max - h.script._all_stats.machine_arr [a].item1_now) {
							h.script._all_stats.machine_arr [a].item1_now += h.script._inven_stats.inven_arr [i].item_num;
							h.script._inven_stats.inven_arr [i].stats = 0;
							h.script._inven_stats.inven_arr [i].item_num = 0;
						}else{
							h.script._inven_stats.inven_arr[i].item_num -= h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max - h.script._all_stats.machine_arr[a].item1_now;
							h.script._all_stats.machine_arr[a].item1_now = h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max;
						}
					}
				}
			}
			// The level rises only when both items have met their requirements. Both counters then
			// reset to 0, so progress toward the next level starts fresh.
			if(h.script._all_stats.machine_arr[a].item0_now >= h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max 
				&& h.script._all_stats.machine_arr[a].item1_now >= h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max){
				h.script._world.machine_level [a]++;
				h.script._all_stats.machine_arr[a].item0_now = 0;
				h.script._all_stats.machine_arr[a].item1_now = 0;
				h.script._world.effect (8);

				// Machine 0 reports one achievement; any other machine index reports the other.
				if(a == 0){
					h.script._GPGS.Achievement ("ACHIEVEMENT_ID_MACHINE_0");
				}else{
					h.script._GPGS.Achievement ("ACHIEVEMENT_ID_MACHINE_1");
				}
			}	
		}
	}
	//========================================
	public void click_target_inven(int a)
	{
		h.script._world.sound_play (2);
		target_inven [target_num_inven].SetActive (false);
		target_inven [a].SetActive (true);
		target_num_inven = a;
	}
	//========================================
	//여기서부터 인벤토리 내부
	//버리기
	public void btn_drop_inven()
	{
		// Dropping is handled entirely by _world.drop_inven with the stored index.
		h.script._world.drop_inven (target_num_inven);
	}

	//회복
	public void btn_use_pocket()
	{
		// Acts only on a filled pocket slot. Items 0–10 take the food path and items 11 and 12 the
		// HP path; any other item does nothing, though the pocket and weight refresh still runs.
		if (target_num_inven >= 30 && h.script._inven_stats.pocket_arr[target_num_inven - 30].stats == 1) {
			switch (h.script._inven_stats.pocket_arr [target_num_inven - 30].item) {
			case 0:
				btn_use_pocket_food ();
				break;
			case 1:
				btn_use_pocket_food ();
				break;
			case 2:
				btn_use_pocket_food ();
				break;
			case 3:
				btn_use_pocket_food ();
				break;
			case 4:
				btn_use_pocket_food ();
				break;
			case 5:
				btn_use_pocket_food ();
				break;
			case 6:
				btn_use_pocket_food ();
				break;
			case 7:
				btn_use_pocket_food ();
				break;
			case 8:
				btn_use_pocket_food ();
				break;
			case 9:
				btn_use_pocket_food ();
				break;
			case 10:
				btn_use_pocket_food ();
				break;
			case 11:
				btn_use_pocket_HP ();
				break;
			case 12:
				btn_use_pocket_HP ();
				break;
			}
			h.script._world.check_pocket ();
			h.script._world.check_weight();
		}
	}

	void btn_use_pocket_food ()
	{
		// Food restores a tenth of the item's effect, truncated: an effect of 45 gives 4 HP. This
		// path applies no HP cap.
		h.script._world.player_HP += (int)(h.script._all_stats.item_arr[h.script._inven_stats.pocket_arr [target_num_inven - 30].item].effect / 10.0f);
		h.script._inven_stats.pocket_arr [target_num_inven - 30].stats = 0;
		h.script._world.check_PlayerhelthData();
		h.script._world.effect_yum();
	}

	void btn_use_pocket_HP ()
	{
		// The HP item is used only while HP is below 120 plus player_arr[0]'s skill level times
		// hplevelplus. For example, level 2 with hplevelplus 15 gives a limit of 150. The full
		// effect is then added, so HP can pass that limit. At or above the limit, the item is kept
		// and nothing is shown.
		if (h.script._world.player_HP < 120f + h.script._player_stats.player_arr [0].player_skilllevel * h.script._player_stats.hplevelplus) {
			h.script._world.player_HP += (int)h.script._all_stats.item_arr [h.script._inven_stats.pocket_arr [target_num_inven - 30].item].effect;
			h.script._inven_stats.pocket_arr [target_num_inven - 30].stats = 0;
			h.script._world.check_PlayerhelthData ();
			h.script._world.effect_success ();
			h.script._world.sound_play (12);
		}
	}

	//주인님 먹이기
	public void btn_feed_pocket()
	{
		// Feeding is allowed only while zombie_stats[0] is 5 or lower. Items 0–4 add water and
		// 5–10 add food, and items 0, 1, 5 and 6 also credit quests 1–4.
		if (h.script._world.zombie_stats [0] <= 5) {
			if (target_num_inven >= 30 && h.script._inven_stats.pocket_arr [target_num_inven - 30].stats == 1) {
				switch (h.script._inven_stats.pocket_arr [target_num_inven - 30].item) {
				case 0:
					h.script._quest.quest_plus(1, 1);
					btn_feed_pocket_water ();
					break;
				case 1:
					h.script._quest.quest_plus(2, 1);
					btn_feed_pocket_water ();
					break;
				case 2:
					btn_feed_pocket_water ();
					break;
				case 3:
					btn_feed_pocket_water ();
					break;
				case 4:
					btn_feed_pocket_water ();
					break;
				case 5:
					h.script._quest.quest_plus(3, 1);
					btn_feed_pocket_food ();
					break;
				case 6:
					h.script._quest.quest_plus(4, 1);
					btn_feed_pocket_food ();
					break;
				case 7:
					btn_feed_pocket_food ();
					break;
				case 8:
					btn_feed_pocket_food ();
					break;
				case 9:
					btn_feed_pocket_food ();
					break;
				case 10:
					btn_feed_pocket_food ();
					break;
				}
				h.script._world.check_pocket ();
				h.script._world.check_weight();
			}
		} else {
			h.script._world.effect_systemtext (8);
			h.script._world.check_inven_button (1);
		}
	}

	void btn_feed_pocket_water ()
	{
		// Unlike btn_use_pocket_food, the full effect value is added with no division.
		h.script._world.zombie_water += (int)h.script._all_stats.item_arr [h.script._inven_stats.pocket_arr [target_num_inven - 30].item].effect;
		h.script._inven_stats.pocket_arr [target_num_inven - 30].stats = 0;
		h.script._world.check_PlayerhelthData();
		h.script._world.effect_yum();
	}

	void btn_feed_pocket_food ()
	{
		h.script._world.zombie_food += (int)h.script._all_stats.item_arr [h.script._inven_stats.pocket_arr [target_num_inven - 30].item].effect;
		h.script._inven_stats.pocket_arr [target_num_inven - 30].stats = 0;
		h.script._world.check_PlayerhelthData();
		h.script._world.effect_yum();
	}

	//주인님 부활
	public void btn_revive_pocket()
	{
		// Revival requires zombie_stats[0] == 7, 15 dia and at least 5 of item 17 in a single
		// slot. It sets the state to 5, sets food and water to 100, and refreshes the inventory
		// views.
		if (h.script._world.zombie_stats [0] == 7) {
			if (h.script._world.dia >= 15) {
				for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++) {
					if (h.script._inven_stats.inven_arr [i].stats == 1) {
						if (h.script._inven_stats.inven_arr [i].item == 17) {
							if (h.script._inven_stats.inven_arr [i].item_num >= 5) {
								// Takes 5 from the stack; the slot's stats is not changed here.
								h.script._inven_stats.inven_arr [i].item_num -= 5;
								h.script._world.dia -= 15;
								h.script._world.check_moneyData();
								h.script._world.effect_success ();
								h.script._player_stats.effectsound_play (2);
								h.script._world.zombie_stats [0] = 5;
								h.script._world.zombie_food = 100;
								h.script._world.zombie_water = 100;
								h.script._world.check_PlayerhelthData();
								h.script._world.check_zombie_stats ();
								h.script._world.check_inven_button (1);
								h.script._world.effect_refresh ();
								h.script._world.check_inven ();
								h.script._world.check_weight ();
								break;
							} else {
								// The scan continues after a stack that is too small, so a later
								// slot with enough can still pay.
								h.script._world.effect_systemtext (12);
							}

						} else if (i == h.script._inven_stats.inven_arr.Length - 1) {
							h.script._world.effect_systemtext (12);
						}
					}else if (i == h.script._inven_stats.inven_arr.Length - 1) {
						h.script._world.effect_systemtext (12);
					}
				}
			} else {
				h.script._world.effect_systemtext (10);
			}
		} else {
			h.script._world.check_inven_button (1);
		}
	}

	//---------------trade----------------
	public void btn_npc_trade0()
	{
		// Trades 500000 gold for 2000 drug. Only check_moneyData refreshes the display here;
		// Updategold is not called.
		if (h.script._world.gold >= 500000) {
			h.script._world.gold -= 500000;
			h.script._world.drug += 2000;
			h.script._world.check_moneyData();
			h.script._quest.quest_plus(17, 1);
			h.script._world.effect_success ();
			h.script._world.sound_play (14);
		} else {
			h.script._world.effect_systemtext (13);
		}
	}

	public void btn_npc_trade1()
	{
		// Trades 1 dia for 15000 gold.
		if (h.script._world.dia >= 1) {
			h.script._world.dia--;
			h.script._world.gold += 15000;
			h.script._world.Updategold();
			h.script._world.check_moneyData();
			h.script._quest.quest_plus(17, 1);
			h.script._world.effect_success ();
			h.script._world.sound_play (14);
		} else {
			h.script._world.effect_systemtext (10);
		}
	}

	public void btn_npc_trade2()
	{
		// Trades 1000 drug for 250000 gold.
		if (h.script._world.drug >= 1000) {
			h.script._world.drug -= 1000;
			h.script._world.gold += 250000;
			h.script._world.Updategold();
			h.script._world.check_moneyData();
			h.script._quest.quest_plus(17, 1);
			h.script._world.effect_success ();
			h.script._world.sound_play (14);
		} else {
			h.script._world.effect_systemtext (14);
		}
	}

	public void btn_npc_trade3()
	{
		// Consumes the first filled pocket slot holding item 9 and gives 300 drug.
		for (int i = 0; i < h.script._inven_stats.pocket_arr.Length; i++) {
			if (h.script._inven_stats.pocket_arr [i].stats == 1) {
				if (h.script._inven_stats.pocket_arr [i].item == 9) {
					h.script._inven_stats.pocket_arr [i].stats = 0;
					h.script._world.check_pocket ();
					h.script._world.drug += 300;
					h.script._world.check_moneyData();
					h.script._world.check_weight();
					h.script._quest.quest_plus(17, 1);
					h.script._world.effect_success ();
					h.script._world.sound_play (14);
					break;
				}
			}else if (i == h.script._inven_stats.pocket_arr.Length - 1) {
				h.script._world.effect_systemtext (12);
			}
		}
	}

	public void btn_npc_trade4()
	{
		// Takes one unit from the first filled inventory slot holding item 47 and gives 1 dia.
		// Every trade credits quest 17.
		for(int i = 0; i < h.script._inven_stats.inven_arr.Length; i++){
			if (h.script._inven_stats.inven_arr [i].stats == 1) {
				if (h.script._inven_stats.inven_arr [i].item == 47) {
					h.script._inven_stats.inven_arr [i].item_num -= 1;
					h.script._world.dia += 1;
					h.script._world.check_moneyData();
					h.script._world.check_inven();
					h.script._world.check_weight();
					h.script._quest.quest_plus(17, 1);
					h.script._world.effect_success ();
					h.script._world.sound_play (14);
					break;
				}
			}else if (i == h.script._inven_stats.inven_arr.Length - 1) {
				h.script._world.effect_systemtext (12);
			}
		}
	}

	public void btn_npc_trade5()
	{
		// Takes one unit from the first filled inventory slot holding item 48 and gives 35000
		// gold.
		for(int i = 0; i < h.script._inven_stats.inven_arr.Length; i++){
			if (h.script._inven_stats.inven_arr [i].stats == 1) {
				if (h.script._inven_stats.inven_arr [i].item == 48) {
					h.script._inven_stats.inven_arr [i].item_num -= 1;
					h.script._world.gold += 35000;
					h.script._world.Updategold();
					h.script._world.check_moneyData();
					h.script._world.check_inven();
					h.script._world.check_weight();
					h.script._quest.quest_plus(17, 1);
					h.script._world.effect_success ();
					h.script._world.sound_play (14);
					break;
				}
			}else if (i == h.script._inven_stats.inven_arr.Length - 1) {
				h.script._world.effect_systemtext (12);
			}
		}
	}
}
