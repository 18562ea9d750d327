/*
 * Checks game rules by loading the Mainplay scene fresh, setting player, world and inventory
 * fields directly, then driving the scene with typed commands and reading back text, sounds and
 * state. Each test calls start first so saved values and the singleton are reset, since all tests
 * share the same static scene state.
 */
using UnityEngine;
using Xunit;

public class rules_tests : play {
	/// <summary>A crit (sound 7) triples the base attack and takes the larger fever and buff bonuses.</summary>
	[Theory]
	[InlineData ("object_42")]
	[InlineData ("object_46")]
	public void a_hit_takes_attack_skill_and_item_then_crit_fever_and_buff (string name){
		start ();
		stats.player_arr [1].player_skilllevel = 2;
		stats.itemeffect_atk = 1;
		stats.player_level = 3;
		run (name + " OnTriggerEnter2D atk");
		// The target may carry either script type, so hp is read and written by reflection on the
		// public field name.
		Component target = (Component)find (name).GetComponent<object_script> () ?? find (name).GetComponent<object_mob_script> ();
		var hp = target.GetType ().GetField ("hp");
		bool crit_seen = false, normal_seen = false;
		// Even rounds turn fever on and every third round turns the buff on, so all four
		// combinations occur; hp is reset each round so the loss equals one hit.
		for (int i = 0; i < 120; i++) {
			world.fever_onoff = i % 2 == 0;
			stats.atk_plus_onoff = i % 3 == 0 ? 1 : 0;
			hp.SetValue (target, 10000f);
			run (name + " OnTriggerEnter2D atk");
			bool crit = last_sound ("player_stats") == "sound_effect_7";
			// Round zero has fever and buff on: a normal hit costs 15+43+103=161 and a crit
			// 45+106+206=357.
			float expected = crit ? 45 + (world.fever_onoff ? 106 : 0) + (i % 3 == 0 ? 206 : 0) : 15 + (world.fever_onoff ? 43 : 0) + (i % 3 == 0 ? 103 : 0);
			Assert.Equal (10000f - expected, (float)hp.GetValue (target));
			crit_seen |= crit;
			normal_seen |= !crit;
		}
		// The game decides crits, so both outcomes must appear at least once.
		Assert.True (crit_seen && normal_seen);
	}

	[Fact]
	public void a_drop_with_every_slot_taken_by_other_items_says_the_inventory_is_full (){
		start ();
		// Raising the cart limit keeps the weight check from refusing the drop first.
		data.cart_arr [0].weight = 1000;
		for (int i = 0; i < 30; i++) fill (i, 49, 1);
		world.check_weight ();
		Assert.Contains ("systemtext: The inventory is full.", break_object ("object_0"));
		// Slot zero still holds item 49, so the drop did not replace it.
		Assert.Equal (49, inven.inven_arr [0].item);
	}

	[Fact]
	public void a_revive_needs_five_of_item_17_in_one_stack_and_fifteen_diamonds (){
		start ();
		world.zombie_stats [0] = 7;
		world.dia = 15;
		fill (0, 17, 4);
		run ("store btn_revive_pocket");
		Assert.Equal ("You don't have the item.", text ("systemtext"));
		Assert.Equal (7, world.zombie_stats [0]);
		world.dia = 14;
		fill (0, 17, 5);
		run ("store btn_revive_pocket");
		Assert.Equal ("Not enough diamonds.", text ("systemtext"));
		Assert.Equal (5, inven.inven_arr [0].item_num);
	}

	[Fact]
	public void trades_refuse_without_what_they_take (){
		start ();
		world.dia = 0;
		string[] trades = { "0", "1", "2", "3", "4" };
		string[] refusals = { "Not enough gold.", "Not enough diamonds.", "Not enough drug.", "You don't have the item.", "You don't have the item." };
		for (int i = 0; i < trades.Length; i++) {
			run ("store btn_npc_trade" + trades [i]);
			Assert.Equal (refusals [i], text ("systemtext"));
			// Clearing the text makes each refusal come from its own trade.
			world.text_systemtext.text = "";
		}
		Assert.Equal (new[] { 1000, 0, 100 }, new[] { world.gold, world.dia, world.drug });
		Assert.Equal (0, h.script._quest.quest_num [17]);
	}

	[Fact]
	public void the_speed_adds_fever_item_and_skill_and_an_overfull_cart_halves_it (){
		start ();
		stats.itemeffect_speed = 0.5f;
		stats.player_arr [2].player_skilllevel = 3;
		world.start_fever ();
		run ("joystick OnDrag 25", "frame");
		Assert.Equal (3.05f, find ("player").GetComponent<Rigidbody2D> ().velocity.x, 3);
		fill (0, 1, 30);
		world.check_weight ();
		world.fever_onoff = false;
		run ("frame");
		// With fever off the unhalved speed is 2.8, so halving gives 1.4.
		Assert.Equal (1.4f, find ("player").GetComponent<Rigidbody2D> ().velocity.x, 3);
	}
}
