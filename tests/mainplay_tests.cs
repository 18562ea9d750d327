/*
 * Plays the Mainplay scene through the test base class's helpers and checks what the game shows,
 * stores and prints. The tests cover saved games and reloads, joystick and attack, NPC, spot and
 * teleport triggers, damage, broken objects and their drops, shops, the gamble, cures, machines,
 * the companion's needs, trades, the leaderboard and timed effects. Time moves only through
 * frames, each 0.02 s in the engine stub. Outside calls are seen through what the stubs print or
 * count, such as Advertisement.shown. Several expected numbers rest on a fresh start holding 1000
 * gold and 10 diamonds, as the coin, safe and cart tests show.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class mainplay_tests : play {
	[Fact]
	public void the_scene_start_loads_and_shows_the_saved_game (){
		// Under de-DE the thousands separator is a point, so expecting "4,950" checks that the
		// gold text keeps a comma whatever the current culture is.
		CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
		start ("Mainplay", "gold", "5000", "use_cart", "1", "cart_get1", "1");
		Assert.True (h.script._GPGS.bLogin);
		// 5000 gold less the 50 that the store's default item costs gives the 4,950 checked after
		// the reload; the bullet brings HP to 92, as in the bullet test.
		run ("store buy_store_item", "player OnTriggerEnter2D bullet");
		break_object ("object_10");
		// Slot and pocket contents are flattened before host.load so that the reloaded arrays can
		// be compared field by field with what was saved.
		int[] slots = inven.inven_arr.SelectMany (s => new[] { s.stats, s.item, s.item_num }).ToArray ();
		int[] pockets = inven.pocket_arr.SelectMany (s => new[] { s.stats, s.item }).ToArray ();
		host.load ("Mainplay");
		Assert.Equal ("4,950", text ("gold"));
		Assert.Equal ("92", text ("HP"));
		Assert.Equal ("2", text ("player_level"));
		Assert.Equal (slots, inven.inven_arr.SelectMany (s => new[] { s.stats, s.item, s.item_num }));
		Assert.Equal (pockets, inven.pocket_arr.SelectMany (s => new[] { s.stats, s.item }));
		Assert.True (shown ("inven_1") && shown ("pocket_0"));
		// The weight counts both inventory stacks plus 1 for the bought pocket item; the cap is 60
		// because use_cart is 1, against 30 with the first cart in the shop test.
		Assert.Equal ((inven.inven_arr [0].item_num + inven.inven_arr [1].item_num + 1) + "/60", text ("weight"));
		Assert.Equal ("1", PlayerPrefs.GetString ("first_time"));
		// Puts the culture back so that later tests that format numbers run under the invariant
		// culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	[Fact]
	public void a_drag_moves_the_player_and_turns_it_but_not_during_a_swing (){
		start ();
		Rigidbody2D body = find ("player").GetComponent<Rigidbody2D> ();
		// A drag of 25 gives a speed of 2 to the right, chr_movestats 2 and the right-hand button
		// sprite; two frames let the body move right.
		run ("joystick OnDrag 25", "frame 2");
		Assert.Equal (2f, body.velocity.x, 3);
		Assert.True (find ("player").transform.position.x > 0);
		Assert.Equal (2, world.chr_movestats);
		Assert.Equal ("btn_move_sprite_3", find ("btn_move_right").GetComponent<Image> ().sprite.name);
		run ("joystick OnDrag -25", "frame");
		Assert.Equal (-2f, body.velocity.x, 3);
		Assert.True (find ("player").transform.localScale.x < 0);
		// During a swing the rightward drag leaves the leftward velocity unchanged and sets
		// chr_movestats to 1 instead of the 2 seen when moving right.
		run ("player attack", "joystick OnDrag 25", "frame");
		Assert.True (body.velocity.x < 0);
		Assert.Equal (1, world.chr_movestats);
		// After the release, 100 frames (2 s) of the body's drag bring the speed to about 0,
		// checked to one decimal.
		run ("joystick OnPointerUp 0", "frame 100");
		Assert.Equal (0f, body.velocity.x, 1);
	}

	[Fact]
	public void the_action_button_swings_once_until_the_swing_ends (){
		start ();
		Animator anim = find ("player_body").GetComponent<Animator> ();
		run ("player attack");
		// The swing picks one of two triggers, and the expected sound follows it: sound_15 for
		// attack_0, otherwise sound_16.
		Assert.Equal (anim.last_trigger == "attack_0" ? "sound_15" : "sound_16", last_sound ("world"));
		Assert.Equal (find ("atk_spot").transform.position.x, find ("atk").transform.position.x);
		// The trigger is cleared so that a null after the second press proves that this press
		// started no new swing.
		anim.last_trigger = null;
		run ("player attack");
		Assert.Null (anim.last_trigger);
		// 30 frames, 0.6 s, are enough for the swing to end, after which a press swings again.
		run ("frame 30", "player attack");
		Assert.NotNull (anim.last_trigger);
	}

	[Fact]
	public void npcs_set_the_action_icon_and_open_their_panels (){
		start ();
		run ("player OnTriggerEnter2D 10_store_h");
		Assert.Equal ("action_icon_1", find ("actionbutton_icon").GetComponent<Image> ().sprite.name);
		run ("player attack");
		Assert.True (shown ("panel_7"));
		Assert.Equal ("Take a look at my store.", text ("npc_talk"));
		run ("player OnTriggerExit2D 10_store_h");
		Assert.Equal ("action_icon_0", find ("actionbutton_icon").GetComponent<Image> ().sprite.name);
		run ("player OnTriggerEnter2D box_machine_gold", "player attack");
		Assert.True (shown ("panel_27"));
		// Opening the gold box's panel_27 is expected to hide the store's panel_7.
		Assert.False (shown ("panel_7"));
		Assert.Equal ("sound_1", last_sound ("world"));
		run ("player OnTriggerEnter2D icon_in_sleep", "player attack");
		Assert.True (shown ("sub_panel_0"));
		// NPC_talk needs no press: entering its trigger shows the talk frame with a talk_ sprite,
		// and leaving it hides the frame.
		run ("player OnTriggerEnter2D NPC_talk");
		Assert.True (shown ("frame_talk"));
		Assert.StartsWith ("talk_", find ("sprite_talk").GetComponent<SpriteRenderer> ().sprite.name);
		run ("player OnTriggerExit2D NPC_talk");
		Assert.False (shown ("frame_talk"));
	}

	[Fact]
	public void spots_and_teleports_move_the_player (){
		start ();
		run ("player OnTriggerEnter2D spot_52", "player attack");
		Assert.Equal (5200f, find ("player").transform.position.x);
		Assert.Equal (3, world.playerGPS);
		Assert.Equal (30f, find ("minimap_marker").transform.position.x);
		// time_stats 3 is the state that the refusal text calls sunset; the player stays at 5200.
		world.time_stats = 3;
		run ("player OnTriggerEnter2D spot_70", "player attack");
		Assert.Equal (5200f, find ("player").transform.position.x);
		Assert.Equal ("You can't do that at sunset.", text ("systemtext"));
		world.time_stats = 0;
		run ("store home_teleport");
		Assert.Equal (22, world.playerGPS);
		run ("store click_target_map 5", "store buy_map_teleport");
		Assert.Equal (5800f, find ("player").transform.position.x);
		// The map teleport costs 6 of the 10 diamonds a fresh start holds and moves the player to
		// x 5800.
		Assert.Equal (4, world.dia);
		run ("store buy_map_teleport");
		Assert.Equal ("You are already there.", text ("systemtext"));
		run ("store click_target_map 1", "store buy_map_teleport");
		Assert.True (shown ("panel_23"));
		Assert.Equal (5, world.playerGPS);
	}

	[Fact]
	public void a_bullet_costs_ten_less_defence (){
		start ();
		run ("player OnTriggerEnter2D bullet");
		// 92 is 8 below the starting HP of 100 (the pub test reaches 110 with ten more): the
		// bullet's ten less the player's defence.
		Assert.Equal ("92", text ("HP"));
	}

	[Fact]
	public void a_broken_object_gives_exp_and_drops_that_stack_in_the_inventory (){
		start ();
		break_object ("object_10");
		Assert.Equal (2, stats.player_level);
		Assert.Equal (10, inven.inven_arr [0].item);
		Assert.InRange (inven.inven_arr [0].item_num, 1, 3);
		Assert.Equal (11, inven.inven_arr [1].item);
		int first = inven.inven_arr [0].item_num;
		break_object ("object_8");
		// object_8 adds 1 to 4 more to slot 0's stack instead of opening a new slot for it, while
		// items 8 and 9 take slots 2 and 3.
		Assert.InRange (inven.inven_arr [0].item_num - first, 1, 4);
		Assert.Equal (new[] { 8, 9 }, new[] { inven.inven_arr [2].item, inven.inven_arr [3].item });
		Assert.Equal (inven.inven_arr [0].item_num.ToString (), text ("inven_num_0"));
		Assert.Equal (2, h.script._quest.quest_num [28]);
		// 30 of item 40 in slot 6 push the weight past the default cart's cap of 30, so the next
		// break only prints the full-cart line and slot 4 stays empty.
		fill (6, 40, 30);
		world.check_weight ();
		Assert.Contains ("systemtext: The cart is full.", break_object ("object_11"));
		Assert.Equal (0, inven.inven_arr [4].stats);
	}

	[Fact]
	public void the_safe_opens_its_panel_and_pays_gold_or_diamonds (){
		start ();
		// The attack's trigger on the safe opens panel_29 and sets safe_broke before the safe is
		// broken.
		run ("object_39 OnTriggerEnter2D atk");
		Assert.True (shown ("panel_29"));
		Assert.Equal (1, world.safe_broke);
		break_object ("object_39");
		// From 1000 gold and 10 diamonds, the safe pays either at least 50 gold or exactly 2
		// diamonds, and the effect text names which.
		Assert.True (world.gold >= 1050 && world.dia == 10 || world.gold == 1000 && world.dia == 12);
		Assert.Equal (1, h.script._quest.quest_num [23]);
		Assert.EndsWith (world.dia == 12 ? "diamonds" : "gold", text ("effect_text"));
	}

	[Fact]
	public void mob_44_starts_fever_and_mob_45_shows_and_saves_the_ending (){
		start ();
		break_object ("object_44");
		Assert.True (world.fever_onoff);
		Assert.Equal (0, inven.inven_arr [0].stats);
		break_object ("object_45");
		Assert.True (shown ("panel_35"));
		Assert.Equal (45, inven.inven_arr [0].item);
		Assert.Equal ("1", PlayerPrefs.GetString ("Ending_complete"));
	}

	[Fact]
	public void machines_pay_gold_drug_or_generator_and_the_pill_shows_two_digits (){
		start ();
		run ("machine_0 OnTriggerEnter2D atk", "machine_1 OnTriggerEnter2D atk", "machine_2 OnTriggerEnter2D atk");
		// machine_0 adds 3 to the 1000 gold a fresh start holds, written with a comma separator.
		Assert.Equal ("1,003", text ("gold"));
		Assert.Equal ("106", text ("drug"));
		Assert.Equal ("530", text ("generator"));
		Assert.Equal ("num_0", find ("pill_num_0").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("num_6", find ("pill_num_1").GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void coins_fly_out_and_one_touching_the_player_pays_two_gold_once (){
		start ();
		break_object ("object_0");
		GameObject coins = find ("effect_field_coin(Clone)");
		// The clone of the coin effect is expected to have between 6 and 15 of its child coins
		// active.
		Assert.InRange (coins.transform.children.Count (c => c.gameObject.activeSelf), 6, 15);
		// The second collision of the same coin pays nothing, so gold goes from 1000 to 1002 only
		// once.
		run ("coin_0 OnCollisionEnter2D player", "coin_0 OnCollisionEnter2D player");
		Assert.Equal (1002, world.gold);
		// 300 frames are 6 s, after which the clone has been destroyed and can no longer be found.
		run ("frame 300");
		Assert.Null (find ("effect_field_coin(Clone)"));
	}

	[Fact]
	public void exp_past_the_threshold_raises_the_level (){
		start ();
		break_object ("object_3");
		// object_3's exp alone stays under the threshold; object_0 then passes it, giving level 2,
		// 10 level points and exp reset to 0.
		Assert.Equal (1, stats.player_level);
		string printed = break_object ("object_0");
		Assert.Equal (2, stats.player_level);
		Assert.Equal (10, stats.level_point);
		Assert.Equal (0f, stats.player_exp);
		Assert.Equal ("2 level", text ("battle_lv_text"));
		// The achievement line is what the Social.ReportProgress stub prints for the id that the
		// game reports.
		Assert.Contains ("achievement ACHIEVEMENT_ID_PLACEHOLDER", printed);
		Assert.True (shown ("icon_levelup"));
		Assert.Equal ("2", PlayerPrefs.GetString ("player_level"));
	}

	[Fact]
	public void skill_upgrades_cost_three_points_for_a_level_each_ten_exp (){
		start ();
		stats.level_point = 10;
		run ("store click_target_status 1");
		// Each upgrade costs 3 points: 10 points pay for three and leave 1, so the fourth is
		// refused; 9 more points then pay for three more.
		Assert.Equal ("3 point", text ("price_status"));
		run ("store upgrade_status", "store upgrade_status", "store upgrade_status", "store upgrade_status");
		Assert.Equal (1, stats.level_point);
		Assert.Equal ("Not enough level points.", text ("systemtext"));
		stats.level_point = 9;
		run ("store upgrade_status", "store upgrade_status", "store upgrade_status");
		Assert.Equal (1, stats.player_arr [1].player_skilllevel);
		// After those six paid upgrades the skill sits at level 1 with 1.4 exp.
		Assert.Equal (1.4f, stats.player_arr [1].player_skillexp, 3);
		stats.player_arr [1].max_skilllevel = 1;
		// Lowering max_skilllevel to the current level makes the price text read max on the next
		// selection.
		run ("store click_target_status 1");
		Assert.Equal ("max", text ("price_status"));
	}

	[Fact]
	public void shops_sell_into_the_pocket_for_gold (){
		start ();
		run ("store click_target_store 2");
		Assert.Equal ("150", text ("price_store"));
		run ("store buy_store_item", "store click_target_store2 0", "store buy_store2_item");
		// 1000 gold less 150 for store item 2 and less 300 for store2 item 0 leaves 550; both
		// items land in pocket slots 0 and 1 and add 2 to the weight limit of 30.
		Assert.Equal (550, world.gold);
		Assert.Equal (new[] { 2, 5 }, new[] { inven.pocket_arr [0].item, inven.pocket_arr [1].item });
		Assert.True (shown ("pocket_1"));
		Assert.Equal ("2/30", text ("weight"));
		// Stall item 1 costs more than the 550 gold left.
		run ("store click_target_stall 1", "store buy_stall_item");
		Assert.Equal ("Not enough gold.", text ("systemtext"));
		// With pocket slots 2 to 4 also filled, the buy is refused before any gold is taken.
		pocket (2, 0);
		pocket (3, 0);
		pocket (4, 0);
		run ("store buy_store_item");
		Assert.Equal ("The pocket is full.", text ("systemtext"));
		Assert.Equal (550, world.gold);
	}

	[Fact]
	public void the_magic_store_sells_for_diamonds (){
		start ();
		run ("store click_target_magicstore 1");
		Assert.Equal ("4", text ("price_magicstore"));
		// From 10 diamonds, item 1 at 4 and item 3 at 6 leave 0; item 3 lands in pocket slot 1 as
		// item 16.
		run ("store buy_magicstore_item", "store click_target_magicstore 3", "store buy_magicstore_item");
		Assert.Equal (0, world.dia);
		Assert.Equal (16, inven.pocket_arr [1].item);
		run ("store buy_magicstore_item");
		Assert.Equal ("Not enough diamonds.", text ("systemtext"));
	}

	[Fact]
	public void the_gamble_house_rolls_the_dice_and_pays_twice_on_four_to_six (){
		start ();
		run ("store click_target_cookie 1", "store buy_cookie");
		Assert.True (shown ("panel_0"));
		bool won = false, lost = false;
		// Each round resets gold to 1000, clears the UI, bets and lets 60 frames (1.2 s) pass for
		// the roll. Ending on 500 or 1500 shows a stake of 500 paid back twice on 4 to 6. With 40
		// rounds, the chance of never seeing both a win and a loss is about 2 in a trillion.
		for (int i = 0; i < 40 && !(won && lost); i++) {
			world.gold = 1000;
			run ("world ui_clear", "store buy_cookie", "frame 60");
			// The face is the number after the first four characters of the sprite name.
			int face = int.Parse (find ("dice_face").GetComponent<Image> ().sprite.name.Substring (4));
			Assert.InRange (face, 1, 6);
			Assert.Equal (face >= 4 ? 1500 : 500, world.gold);
			won |= face >= 4;
			lost |= face < 4;
		}
		Assert.True (won && lost);
		world.time_stats = 3;
		run ("store buy_cookie");
		Assert.Equal ("You can't do that at sunset.", text ("systemtext"));
		world.gold = 10;
		run ("store buy_cookie");
		Assert.Equal ("Not enough gold.", text ("systemtext"));
	}

	[Fact]
	public void the_pub_heals_ten_for_its_drink (){
		start ();
		run ("store buy_pub_item");
		// The drink takes 100 of the 1000 gold and lifts HP from 100 to 110.
		Assert.Equal ("900", text ("gold"));
		Assert.Equal ("110", text ("HP"));
	}

	[Fact]
	public void the_junk_shop_pays_sell_price_times_count_times_level (){
		start ();
		stats.player_level = 2;
		fill (0, 4, 5);
		fill (1, 9, 3);
		// At level 2, selling slot 0's 5 of item 4 pays 90, so item 4 sells at 9; selling all then
		// pays 84 for the 3 of item 9, a price of 14.
		run ("store click_target_inven 0", "store sell_junkshop");
		Assert.Equal (1090, world.gold);
		Assert.False (shown ("inven_0"));
		run ("store sellall_junkshop");
		Assert.Equal (1174, world.gold);
		Assert.Equal (3, h.script._quest.quest_num [11]);
		Assert.Equal (0, inven.inven_arr [1].stats);
		Assert.Equal ("0", text ("all_sellprice"));
	}

	[Fact]
	public void the_cart_shop_buys_with_diamonds_and_changes_owned_carts (){
		start ();
		// Cart 1 takes all 10 diamonds; once owned and in use, its button reads "-" and the weight
		// cap rises to 60.
		run ("store click_target_sot 1");
		Assert.Equal ("10", text ("price_sot"));
		Assert.Equal ("buy", text ("button_sot"));
		string printed = run ("store buy_sot_item");
		Assert.Equal (0, world.dia);
		Assert.True (shown ("cart_1"));
		Assert.Equal ("-", text ("button_sot"));
		Assert.Equal ("0/60", text ("weight"));
		Assert.Equal ("1", PlayerPrefs.GetString ("use_cart"));
		Assert.Contains ("achievement ACHIEVEMENT_ID_CART", printed);
		// Choosing the owned cart 0 offers a change, and buying it switches use_cart back to 0.
		run ("store click_target_sot 0");
		Assert.Equal ("change", text ("button_sot"));
		run ("store buy_sot_item");
		Assert.Equal (0, world.use_cart);
		run ("store click_target_sot 2", "store buy_sot_item");
		Assert.Equal ("Not enough diamonds.", text ("systemtext"));
	}

	[Fact]
	public void a_cure_takes_gold_drug_and_generator_and_plays_an_ad_from_the_fourth (){
		start ();
		world.generator = 900;
		run ("store click_target_vaccine 1", "store make_vaccine");
		// Cure 1 takes all 1000 gold, all the drug and 400 of the 900 generator, and starts the
		// change for group 1.
		Assert.Equal (new[] { 0, 0, 500 }, new[] { world.gold, world.drug, (int)world.generator });
		Assert.Equal (1, world.zombie_change_ing);
		Assert.Equal (1, world.zombie_change_group);
		Assert.Equal (0f, find ("effect_2").GetComponent<SpriteRenderer> ().color.r);
		// Each run below changes one value. Drug is still 0 when the gold refusal appears, so gold
		// is checked before drug. With gold and drug both 0, zombie_stats[0] = 7 gives the fallen
		// refusal, so that check comes before both.
		string[] refusals = { "A cure is already running.", "Not enough generator power.", "Not enough drug.", "Not enough gold.", "Your master has fallen." };
		world.gold = 5000;
		world.drug = 500;
		run ("store make_vaccine");
		Assert.Equal (refusals [0], text ("systemtext"));
		world.zombie_change_ing = 0;
		// 100 is below the 400 that this cure took from 900.
		world.generator = 100;
		run ("store make_vaccine");
		Assert.Equal (refusals [1], text ("systemtext"));
		world.generator = 900;
		// With vaccine_playAD at 3, the fourth cure plays an ad, seen as one more on the stub's
		// counter.
		world.vaccine_playAD = 3;
		int ads = Advertisement.shown;
		run ("store make_vaccine");
		Assert.Equal (ads + 1, Advertisement.shown);
		// zombie_change_ing is reset to 0 so that the running check does not answer before the
		// drug check.
		world.zombie_change_ing = 0;
		world.drug = 0;
		run ("store make_vaccine");
		Assert.Equal (refusals [2], text ("systemtext"));
		world.gold = 0;
		run ("store make_vaccine");
		Assert.Equal (refusals [3], text ("systemtext"));
		world.zombie_stats [0] = 7;
		run ("store make_vaccine");
		Assert.Equal (refusals [4], text ("systemtext"));
	}

	[Fact]
	public void machine_upgrades_take_materials_and_the_level_survives_a_restart (){
		start ();
		fill (0, 0, 1);
		fill (1, 1, 3);
		run ("store btn_machine_upgrade 0");
		Assert.Equal (1, world.machine_level [0]);
		Assert.Equal (0, inven.inven_arr [0].stats);
		Assert.Equal (2, inven.inven_arr [1].item_num);
		fill (2, 2, 1);
		run ("store btn_machine_upgrade 0");
		Assert.Equal ("Lv.1 1/2 0/2", text ("machine_text_0"));
		// The refused second upgrade left level 1; reloading the scene shows that the level and
		// item0_now come back from what was saved.
		host.load ("Mainplay");
		Assert.Equal (1, world.machine_level [0]);
		Assert.Equal (1, data.machine_arr [0].item0_now);
	}

	[Fact]
	public void an_inventory_slot_or_pocket_slot_is_chosen_and_dropped (){
		start ();
		fill (3, 6, 4);
		pocket (1, 2);
		world.check_inven ();
		run ("store click_target_inven 3");
		Assert.True (shown ("target_inven_3"));
		// Indexes from 30 up address pocket slots, so 31 is pocket slot 1; each drop empties the
		// slot that was chosen.
		run ("store btn_drop_inven", "store click_target_inven 31", "store btn_drop_inven");
		Assert.Equal (0, inven.inven_arr [3].stats);
		Assert.False (shown ("inven_3"));
		Assert.Equal (0, inven.pocket_arr [1].stats);
	}

	[Fact]
	public void pocket_food_heals_a_tenth_and_hp_items_heal_below_the_cap (){
		start ();
		pocket (0, 5);
		pocket (1, 11);
		pocket (2, 12);
		run ("store click_target_inven 30", "store btn_use_pocket");
		// Item 5 from pocket slot 0 adds 4 to the starting 100 HP, and item 11 adds 30 more and
		// empties its slot; at 134, item 12 changes nothing and stays in its slot.
		Assert.Equal (104f, world.player_HP);
		run ("store click_target_inven 31", "store btn_use_pocket");
		Assert.Equal (134f, world.player_HP);
		Assert.Equal (0, inven.pocket_arr [1].stats);
		run ("store click_target_inven 32", "store btn_use_pocket");
		Assert.Equal (134f, world.player_HP);
		Assert.Equal (1, inven.pocket_arr [2].stats);
	}

	[Fact]
	public void feeding_adds_water_or_food (){
		start ();
		pocket (0, 0);
		pocket (1, 6);
		run ("store click_target_inven 30", "store btn_feed_pocket", "store click_target_inven 31", "store btn_feed_pocket");
		Assert.Equal ("120", text ("zombie_water"));
		Assert.Equal ("150", text ("zombie_food"));
		Assert.Equal (1, h.script._quest.quest_num [4]);
	}

	[Fact]
	public void the_companion_falls_when_its_water_runs_out_and_a_revive_brings_it_back (){
		start ();
		// With hunger_time 0.1 s and water 3, 20 frames (0.4 s) empty the water and the companion
		// falls, its revive button replacing feed.
		world.hunger_time = 0.1f;
		world.zombie_water = 3;
		pocket (0, 0);
		run ("frame 20");
		Assert.Equal ("fallen", text ("zombie_stats"));
		Assert.True (shown ("btn_revive") && !shown ("btn_feed"));
		run ("frame 20");
		Assert.Equal (new[] { 97, 0 }, new[] { world.zombie_food, world.zombie_water });
		run ("store click_target_inven 30", "store btn_feed_pocket");
		Assert.Equal ("Your master has fallen.", text ("systemtext"));
		Assert.Equal (1, inven.pocket_arr [0].stats);
		world.dia = 15;
		fill (0, 17, 6);
		// Reviving takes all 15 diamonds and 5 of the 6 of item 17, and restores food and water to
		// 100 at stage 5.
		run ("store btn_revive_pocket");
		Assert.Equal ("stage 5", text ("zombie_stats"));
		Assert.Equal (new[] { 0, 1, 100, 100 }, new[] { world.dia, inven.inven_arr [0].item_num, world.zombie_food, world.zombie_water });
		Assert.True (shown ("btn_feed"));
	}

	[Fact]
	public void npc_trades_exchange_gold_diamonds_drug_and_items (){
		start ();
		world.gold = 600000;
		world.dia = 1;
		world.drug = 1000;
		pocket (0, 9);
		break_object ("object_46");
		Assert.Equal (new[] { 47, 48 }, new[] { inven.inven_arr [1].item, inven.inven_arr [2].item });
		int found = inven.inven_arr [2].item_num;
		// With only one item 47 in slot 1, trading it empties the slot; the six trades take 200000
		// gold net and bring 1300 drug.
		inven.inven_arr [1].item_num = 1;
		run ("store btn_npc_trade0", "store btn_npc_trade1", "store btn_npc_trade2", "store btn_npc_trade3", "store btn_npc_trade4", "store btn_npc_trade5");
		Assert.Equal (400000, world.gold);
		Assert.Equal (1, world.dia);
		Assert.Equal (2300, world.drug);
		Assert.Equal (0, inven.pocket_arr [0].stats);
		Assert.Equal (0, inven.inven_arr [1].stats);
		Assert.Equal (found - 1, inven.inven_arr [2].item_num);
		Assert.Equal (6, h.script._quest.quest_num [17]);
	}

	[Fact]
	public void the_rank_button_posts_the_level_and_opens_the_leaderboard (){
		start ();
		stats.player_level = 4;
		string printed = run ("GPGS btn_ShowRank");
		// Both lines are what the GPGS stubs print, so the score posted is the level 4 that was
		// set just before.
		Assert.Contains ("Google Play: score 4 to YOUR_LEADERBOARD_ID", printed);
		Assert.Contains ("Google Play: leaderboard YOUR_LEADERBOARD_ID", printed);
	}

	[Fact]
	public void fever_the_attack_buff_and_a_cure_run_out (){
		start ();
		world.start_fever ();
		world.start_zombie_change (0);
		stats.atk_plus_onoff = 1;
		stats.atk_plustime = 3;
		stats.atk_on_object.SetActive (true);
		// 55 frames are 1.1 s, leaving 1.9 of the 3 s buff, shown as 0:02; 110 more frames (3.3 s
		// in all) end the buff.
		run ("frame 55");
		Assert.Equal ("0:02", text ("atk_plustime"));
		run ("frame 110");
		Assert.Equal (0, stats.atk_plus_onoff);
		Assert.False (shown ("atk_on"));
		// Counted from start_fever, fever is still on at 9.3 s and off at 11.3 s; the cure started
		// with it is still running at 59.3 s and over at 61.3 s.
		run ("frame 300");
		Assert.True (world.fever_onoff);
		run ("frame 100");
		Assert.False (world.fever_onoff);
		run ("frame 2400");
		Assert.Equal (1, world.zombie_change_ing);
		run ("frame 100");
		Assert.Equal (0, world.zombie_change_ing);
	}
}
