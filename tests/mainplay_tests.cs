using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class mainplay_tests : play {
	[Fact]
	public void the_scene_start_loads_and_shows_the_saved_game (){
		CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
		start ("Mainplay", "gold", "5000", "dia", "7", "player_level", "3", "machine_level0", "2", "use_cart", "1", "cart_get1", "1");
		Assert.Equal ("5,000", text ("gold"));
		Assert.Equal ("7", text ("dia"));
		Assert.Equal ("3", text ("player_level"));
		Assert.Equal ("Lv.2 0/15 0/15", text ("machine_text_0"));
		Assert.True (shown ("cart_1"));
		Assert.False (shown ("cart_0"));
		Assert.Equal ("0/60", text ("weight"));
		Assert.Equal ("1", PlayerPrefs.GetString ("first_time"));
		Assert.True (h.script._GPGS.bLogin);
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	[Fact]
	public void a_drag_moves_the_player_and_turns_it_but_not_during_a_swing (){
		start ();
		Rigidbody2D body = find ("player").GetComponent<Rigidbody2D> ();
		run ("joystick OnDrag 25", "frame");
		Assert.Equal (2f, body.velocity.x, 3);
		Assert.Equal (0.04f, find ("player").transform.position.x, 3);
		Assert.Equal (2, world.chr_movestats);
		Assert.Equal ("btn_move_sprite_3", find ("btn_move_right").GetComponent<Image> ().sprite.name);
		run ("joystick OnDrag -25", "frame");
		Assert.Equal (-2f, body.velocity.x, 3);
		Assert.True (find ("player").transform.localScale.x < 0);
		run ("joystick OnPointerUp 0", "player attack", "joystick OnDrag 25", "frame");
		Assert.Equal (-2f, body.velocity.x, 3);
		Assert.Equal (1, world.chr_movestats);
	}

	[Fact]
	public void the_action_button_swings_once_until_the_swing_ends (){
		start ();
		Animator anim = find ("player_body").GetComponent<Animator> ();
		run ("player attack");
		Assert.Equal (anim.last_trigger == "attack_0" ? "sound_15" : "sound_16", last_sound ("world"));
		Assert.Equal (find ("atk_spot").transform.position.x, find ("atk").transform.position.x);
		anim.last_trigger = null;
		run ("player attack");
		Assert.Null (anim.last_trigger);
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
		Assert.False (shown ("panel_7"));
		Assert.Equal ("sound_1", last_sound ("world"));
		run ("player OnTriggerEnter2D icon_in_sleep", "player attack");
		Assert.True (shown ("sub_panel_0"));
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
		world.time_stats = 3;
		run ("player OnTriggerEnter2D spot_70", "player attack");
		Assert.Equal (5200f, find ("player").transform.position.x);
		Assert.Equal ("You can't do that at sunset.", text ("systemtext"));
		world.time_stats = 0;
		run ("store home_teleport");
		Assert.Equal (22, world.playerGPS);
		run ("store click_target_map 5", "store buy_map_teleport");
		Assert.Equal (5800f, find ("player").transform.position.x);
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
		Assert.InRange (inven.inven_arr [0].item_num - first, 1, 4);
		Assert.Equal (new[] { 8, 9 }, new[] { inven.inven_arr [2].item, inven.inven_arr [3].item });
		Assert.Equal (inven.inven_arr [0].item_num.ToString (), text ("inven_num_0"));
		Assert.Equal (2, h.script._quest.quest_num [28]);
		fill (6, 40, 30);
		world.check_weight ();
		Assert.Contains ("systemtext: The cart is full.", break_object ("object_11"));
		Assert.Equal (0, inven.inven_arr [4].stats);
	}
}
