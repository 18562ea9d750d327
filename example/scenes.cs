/*
 * Builds each scene's objects in code, between Engine.clear and Engine.load_done, with
 * Engine.loading set for the whole build. Small helpers make named objects with a tag, parent and
 * x position, numbered runs of objects, components, and placeholder sprites and clips. Any scene
 * name other than "Mainplay" builds the intro. For Mainplay, the game's components are created and
 * handed to GameScript, and then the data tables, player, world, stats, store and field are laid
 * out. The names given here are the ones typed commands use to find objects.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes in code, as Unity's scene files would lay them out, with blank
/// placeholder sprites and clips and plain values in the data tables.
/// </summary>
public static class scenes {
	public static void load (string scene){
		Engine.clear ();
		// loading is raised before any object is made and load_done is called only after the whole
		// build, so the entire build counts as one load.
		Engine.loading = true;
		if (scene == "Mainplay") build_mainplay ();
		else build_intro ();
		Engine.load_done ();
	}

	/// <summary>
	/// Makes a named object in which x sets only the horizontal position. Activation is applied
	/// last, after tag, parent and position.
	/// </summary>
	static GameObject obj (string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0){
		GameObject go = new GameObject (name);
		go.tag = tag;
		if (parent != null) {
			// Both sides of the link are set: the child's transform.parent and the parent's
			// children list.
			go.transform.parent = parent.transform;
			parent.transform.children.Add (go.transform);
		}
		go.transform.position = new Vector3 (x, 0);
		// In Unity's rules an inactive parent leaves its children inactive in the hierarchy, and
		// host.run refuses calls on such objects. Children of a hidden popup therefore can't be
		// called until the popup is shown.
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Creates an object called name and returns the new component of type T on it.
	/// </summary>
	static T add<T> (string name, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component, new() {
		return obj (name, parent, active, tag).AddComponent<T> ();
	}

	/// <summary>
	/// Numbered objects: objs("panel_", 36) makes panel_0 to panel_35. They start inactive unless
	/// active is passed.
	/// </summary>
	static GameObject[] objs (string prefix, int n, bool active = false, GameObject parent = null){
		GameObject[] made = new GameObject[n];
		for (int i = 0; i < n; i++) made [i] = obj (prefix + i, parent, active);
		return made;
	}

	/// <summary>
	/// Each component from many gets its own parentless object, named by prefix plus index.
	/// </summary>
	static T[] many<T> (string prefix, int n) where T : Component, new() {
		T[] made = new T[n];
		for (int i = 0; i < n; i++) made [i] = add<T> (prefix + i);
		return made;
	}

	/// <summary>
	/// Placeholder sprites that differ only by name, prefix plus index.
	/// </summary>
	static Sprite[] sprites (string prefix, int n){
		Sprite[] made = new Sprite[n];
		for (int i = 0; i < n; i++) made [i] = new Sprite (prefix + i);
		return made;
	}

	/// <summary>
	/// Placeholder clips that differ only by name, prefix plus index.
	/// </summary>
	static AudioClip[] clips (string prefix, int n){
		AudioClip[] made = new AudioClip[n];
		for (int i = 0; i < n; i++) made [i] = new AudioClip (prefix + i);
		return made;
	}

	/// <summary>
	/// Returns the same object with an Image added, so it can wrap obj inline.
	/// </summary>
	static GameObject with_image (GameObject go){
		go.AddComponent<Image> ();
		return go;
	}

	static void build_intro (){
		GameObject intro = obj ("intro");
		intro.AddComponent<AudioSource> ();
		intro_script s = intro.AddComponent<intro_script> ();
		s.pop_loading = obj ("pop_loading", null, false);
		s.pop_lang_selet = obj ("pop_lang_selet", null, false);
		s.pop_other_games = obj ("pop_other_games", null, false);
		// The two language buttons are children of the inactive language popup, so they stay
		// uncallable until it is shown.
		s.btn_lang = new GameObject[] { with_image (obj ("btn_lang_0", s.pop_lang_selet)), with_image (obj ("btn_lang_1", s.pop_lang_selet)) };
		s.btn_sprite = sprites ("btn_lang_sprite_", 2);
		s.pop_intro = obj ("pop_intro", null, false);
		// Twelve intro pages under the hidden pop_intro. Only page 0 is switched on, and even it
		// is inactive in the hierarchy while pop_intro is hidden.
		s.intro = objs ("intro_page_", 12, false, s.pop_intro);
		s.intro [0].SetActive (true);
		s.sound_menu_intro = clips ("sound_menu_intro_", 3);
		s.btn_start_withintro = obj ("btn_start_withintro");
		s.sound_object = obj ("sound_object");
		s.sound_object.AddComponent<AudioSource> ();
		s.close_sliding_duck = obj ("close_sliding_duck");
	}

	static void build_mainplay (){
		// Each script sits on its own object, named as commands refer to it, such as "world",
		// "inven" or "store".
		GameScript game = add<GameScript> ("game");
		all_stats data = add<all_stats> ("all_stats");
		world_stats world = add<world_stats> ("world");
		world.gameObject.AddComponent<AudioSource> ();
		inven_stats inven = add<inven_stats> ("inven");
		player_stats stats = add<player_stats> ("player_stats");
		stats.gameObject.AddComponent<AudioSource> ();
		store_stats store = add<store_stats> ("store");
		game._world = world;
		game._all_stats = data;
		game._inven_stats = inven;
		game._player_stats = stats;
		game._store_stats = store;
		game._quest = add<quest_stats> ("quest");
		game._battle = add<battle_script> ("battle");
		game._battle.battle_lv_text = new Text[] { add<Text> ("battle_lv_text") };
		game._AD = add<AD_script> ("AD");
		game._GPGS = add<GPGSscript> ("GPGS");
		game._player = build_player ();
		// Sizes here line up with other arrays: 3 machines for machine_level and text_machine, 4
		// carts for cart_object, and 50 sources for item numbers. world_stats.Start and its checks
		// index these tables by those numbers.
		fill_tables (data);
		build_world (world);
		build_stats (stats, inven);
		build_store (store);
		build_field ();
	}

	static void fill_tables (all_stats data){
		// Three machines, each with ten per-level amounts equal to (i + 1)(l + 1)·3. For example,
		// machine 1 at level 4 gives 2·5·3 = 30.
		data.machine_arr = new all_stats.machine[3];
		for (int i = 0; i < 3; i++) {
			data.machine_arr [i] = new all_stats.machine { num = new int[10] };
			for (int l = 0; l < 10; l++) data.machine_arr [i].num [l] = (i + 1) * (l + 1) * 3;
		}
		data.machine_upgrade_arr = new all_stats.machine_upgrade[10];
		for (int l = 0; l < 10; l++)
			data.machine_upgrade_arr [l] = new all_stats.machine_upgrade { item0 = 2 * l, item1 = 2 * l + 1, item0_max = l + 1, item1_max = l + 1 };
		// object i drops items i to i + drop_num - 1; mob 46 drops 46, 47 and 48, which trades 4 and 5 take
		data.object_arr = new all_stats.field_object[47];
		for (int i = 0; i < 47; i++) {
			// drop_num cycles 1, 2, 3 by i % 3, except the last object. drop_source holds five
			// pairs of item number and count, and item numbers wrap at 50, so object 46 lists 46,
			// 47, 48, 49 and 0. grade is i % 5, one for each of the five hp frame sprites.
			data.object_arr [i] = new all_stats.field_object { max_hp = 20 + 10 * i, grade = i % 5, exp = 2 + i, drop_num = i == 46 ? 3 : 1 + i % 3,
				drop_source = new int[] { i % 50, 3, (i + 1) % 50, 2, (i + 2) % 50, 4, (i + 3) % 50, 2, (i + 4) % 50, 2 } };
		}
		// Fifty sellable items with sell_price 5 + i, so item 0 sells for 5 and item 49 for 54.
		// check_invenprice multiplies this by the stack count.
		data.source_arr = new all_stats.source[50];
		for (int i = 0; i < 50; i++)
			data.source_arr [i] = new all_stats.source { sprite = new Sprite ("source_" + i), sprite_up = new Sprite ("source_up_" + i), sell_price = 5 + i };
		data.cart_arr = new all_stats.cart[4];
		// Capacity grows by 30 per cart: cart 0 holds 30 and cart 3 holds 120. Only cart 0 starts
		// owned (get = 1), and it costs nothing to open.
		for (int i = 0; i < 4; i++)
			data.cart_arr [i] = new all_stats.cart { weight = 30 * (i + 1), get = i == 0 ? 1 : 0, open_price = 10 * i };
		// 0..4 water, 5..10 food, 11 and 12 HP, 13..27 sold for diamonds, 28 the pub's drink
		data.item_arr = new all_stats.item[29];
		for (int i = 0; i < 29; i++)
			data.item_arr [i] = new all_stats.item { buy_price = i < 13 ? 50 * (i + 1) : i - 10, effect = i < 11 ? 20 + 5 * i : 30 };
		// The formula would give item 28 a price of 18, so it is overwritten here.
		data.item_arr [28].buy_price = 100;
		// Stakes for the dice bet, indexed by store_stats.target_num_cookie in
		// world_stats.cookie_result_event.
		data.cookie_price_arr = new int[] { 100, 500, 1000 };
		data.vaccine_arr = new all_stats.vaccine[4];
		for (int i = 0; i < 4; i++)
			data.vaccine_arr [i] = new all_stats.vaccine { gold = 500 * (i + 1), drug = 50 * (i + 1) };
	}

	static player build_player (){
		// The body carries the "Player" tag that spot_script checks when something enters it, and
		// it gets a Rigidbody2D and a collider below.
		GameObject body = obj ("player", null, true, "Player");
		body.AddComponent<Rigidbody2D> ().drag = 10;
		body.AddComponent<Collider2D> ();
		player p = body.AddComponent<player> ();
		p.player_object_one = body;
		p.player_object = obj ("player_body", body);
		p.player_object.AddComponent<Animator> ();
		p.atk_object = obj ("atk", null, true, "attack_col");
		p.atk_object.AddComponent<Collider2D> ();
		// The attack spot sits one unit right of the body, which stands at x 0.
		p.atk_spot = obj ("atk_spot", body, true, "Untagged", 1);
		p.trush_object = obj ("trash", body);
		p.trush_object.AddComponent<Animator> ();
		p.cart_object = objs ("cart_", 4, true, body);
		foreach (GameObject cart in p.cart_object) cart.AddComponent<Animator> ();
		// Spot objects stand 100 units apart on x, so spot_object_5 is at 500. There are 78 of
		// them, enough for spot numbers up to 77, the home spot.
		p.spot_object = new GameObject[78];
		for (int i = 0; i < 78; i++) p.spot_object [i] = obj ("spot_object_" + i, null, true, "Untagged", 100 * i);
		// Each effect is built as a normal object and passed to Engine.to_prefab, and the player
		// keeps what that returns.
		p.effect_broken = Engine.to_prefab (obj ("effect_broken"));
		GameObject coins = obj ("effect_field_coin");
		effect_field_coin field = coins.AddComponent<effect_field_coin> ();
		// Fifteen inactive coins under the coin effect, each tagged "coin" and given physics, a
		// circle collider, an animator and its own script.
		field.field_coin = objs ("coin_", 15, false, coins);
		foreach (GameObject coin in field.field_coin) {
			coin.tag = "coin";
			coin.AddComponent<Rigidbody2D> ();
			coin.AddComponent<CircleCollider2D> ();
			coin.AddComponent<Animator> ();
			coin.AddComponent<effect_field_coin_script> ();
		}
		p.effect_field_coin = Engine.to_prefab (coins);
		p.btn_move = new GameObject[] { with_image (obj ("btn_move_left")), with_image (obj ("btn_move_right")) };
		p.btn_move_downimg = sprites ("btn_move_sprite_", 4);
		p.frame_talk = obj ("frame_talk", null, false);
		p.sprite_talk = obj ("sprite_talk", p.frame_talk);
		p.sprite_talk.AddComponent<SpriteRenderer> ();
		p.talk = sprites ("talk_", 3);
		// The stick has its own object, so "joystick OnDrag 25" reaches it by name.
		p.joystick = add<chr_joystick> ("joystick");
		return p;
	}

	static void build_world (world_stats w){
		// These starting values are the defaults world_stats.Start falls back on when nothing is
		// saved yet.
		w.gold = 1000;
		w.dia = 10;
		w.drug = 100;
		w.generator = 500;
		w.player_HP = 100;
		w.zombie_food = 100;
		w.zombie_water = 100;
		// One entry, index 0, the only index world_stats reads.
		w.zombie_stats = new int[1];
		// Three machine levels starting at 0, matching machine_arr and text_machine.
		w.machine_level = new int[3];
		w.actionbutton_icon = with_image (obj ("actionbutton_icon"));
		w.action_icon = sprites ("action_icon_", 3);
		w.num_image = sprites ("num_", 10);
		w.object_hpbar_frame = sprites ("hpbar_frame_", 5);
		w.anim_effect_01 = add<Animator> ("anim_effect_01");
		w.effect_text = add<Text> ("effect_text");
		w.itemget_object = objs ("itemget_", 5);
		foreach (GameObject slot in w.itemget_object) slot.AddComponent<Image> ();
		w.itemget_text = many<Text> ("itemget_text_", 5);
		w.text_gold = add<Text> ("gold");
		w.text_dia = add<Text> ("dia");
		w.text_drug = add<Text> ("drug");
		w.text_HP = add<Text> ("HP");
		w.text_generator = add<Text> ("generator");
		w.text_zombie_food = add<Text> ("zombie_food");
		w.text_zombie_water = add<Text> ("zombie_water");
		w.text_zombie_stats = add<Text> ("zombie_stats");
		w.text_weight = add<Text> ("weight");
		w.text_all_sellprice = add<Text> ("all_sellprice");
		w.text_systemtext = add<Text> ("systemtext");
		w.text_npc_talk = add<Text> ("npc_talk");
		w.text_dice_result = add<Text> ("dice_result");
		w.text_machine = many<Text> ("machine_text_", 3);
		w.dice_face = add<Image> ("dice_face");
		w.ui_panel = objs ("panel_", 36);
		// panel_0 carries the dice animator: a one-second state with a dice_result behaviour
		// attached.
		Animator dice = w.ui_panel [0].AddComponent<Animator> ();
		dice.state_length = 1f;
		dice.behaviours.Add (new dice_result ());
		// The seven sub panels are children of panel_12, so they show only while ui_enter(12) has
		// that panel active.
		w.ui_sub_panel = objs ("sub_panel_", 7, false, w.ui_panel [12]);
		w.inven_tab = objs ("inven_tab_", 2);
		w.btn_feed = obj ("btn_feed");
		w.btn_revive = obj ("btn_revive", null, false);
		w.minimap_marker = obj ("minimap_marker");
		w.minimap_point = new GameObject[23];
		// Points stand 10 units apart. check_minimee moves the marker onto point playerGPS, so
		// playerGPS must stay within 0 to 22.
		for (int i = 0; i < 23; i++) w.minimap_point [i] = obj ("minimap_point_" + i, null, true, "Untagged", 10 * i);
		// Fifteen effects, indices 0 to 14, as used by world_stats.effect. Only effect_2 gets a
		// SpriteRenderer, the one that vaccine_effect_color tints.
		w.effect_object = objs ("effect_", 15);
		w.effect_object [2].AddComponent<SpriteRenderer> ();
		// One color per vaccine index: green, blue, magenta and yellow.
		w.vaccine_color = new Color[] { new Color (0, 1, 0), new Color (0, 0, 1), new Color (1, 0, 1), new Color (1, 1, 0) };
		// Eighteen clips for world_stats.sound_play, indices 0 to 17.
		w.sound = clips ("sound_", 18);
	}

	static void build_stats (player_stats s, inven_stats inven){
		s.player_arr = new player_stats.player_stats_arr[3];
		string[] names = { "HP", "attack", "speed" };
		// Three skills, HP, attack and speed, each capped at level 10 and each with its own level
		// text, exp gauge and hidden max marker.
		for (int i = 0; i < 3; i++)
			s.player_arr [i] = new player_stats.player_stats_arr { name = names [i], max_skilllevel = 10,
				text_skilllevel = add<Text> ("skilllevel_" + i), gage_skillexp = add<Image> ("gage_skillexp_" + i), max = obj ("max_" + i, null, false) };
		s.text_level_point = add<Text> ("level_point");
		s.atk_on_object = obj ("atk_on", null, false);
		s.text_atk_plustime = add<Text> ("atk_plustime");
		s.player_level = 1;
		s.text_player_level = add<Text> ("player_level");
		s.icon_levelup = obj ("icon_levelup", null, false);
		s.gage_player_exp = add<Image> ("gage_player_exp");
		s.player_atk = 10;
		s.player_def = 2;
		s.player_speed = 2;
		s.atklevelplus = 2;
		s.hplevelplus = 10;
		s.speedlevelplus = 0.1f;
		s.sound_effect = clips ("sound_effect_", 9);
		// Thirty hidden slots. The count text lives on a child object, so check_inven sets the
		// sprite on the slot's Image and the number on the child.
		inven.inven_arr = new inven_stats.inven[30];
		for (int i = 0; i < 30; i++) {
			GameObject slot = with_image (obj ("inven_" + i, null, false));
			inven.inven_arr [i] = new inven_stats.inven { inven_object = slot, inven_num_object = obj ("inven_num_" + i, slot) };
			inven.inven_arr [i].inven_num_text = inven.inven_arr [i].inven_num_object.AddComponent<Text> ();
		}
		inven.pocket_arr = new inven_stats.pocket[5];
		// Five hidden pockets, which world_stats.drop_inven reaches as slots 30 to 34.
		for (int i = 0; i < 5; i++) inven.pocket_arr [i] = new inven_stats.pocket { pocket_object = obj ("pocket_" + i, null, false) };
	}

	/// <summary>
	/// One hidden entry per item number. For example, list("stall_item_", 11, 12) makes
	/// stall_item_0 for item 11 and stall_item_1 for item 12.
	/// </summary>
	static store_stats.list_store[] list (string prefix, params int[] items){
		store_stats.list_store[] made = new store_stats.list_store[items.Length];
		for (int i = 0; i < items.Length; i++) made [i] = new store_stats.list_store { target = obj (prefix + i, null, false), item_num = items [i] };
		return made;
	}

	static void build_store (store_stats s){
		s.target_inven = objs ("target_inven_", 35);
		s.target_status = objs ("target_status_", 3);
		s.target_sot = objs ("target_sot_", 4);
		s.target_bank = objs ("target_bank_", 1);
		s.target_map = objs ("target_map_", 11);
		s.target_cookie = objs ("target_cookie_", 3);
		s.target_vaccine = objs ("target_vaccine_", 4);
		s.text_price_status = add<Text> ("price_status");
		s.text_price_sot = add<Text> ("price_sot");
		s.text_button_sot = add<Text> ("button_sot");
		s.text_price_store = add<Text> ("price_store");
		s.text_price_store2 = add<Text> ("price_store2");
		s.text_price_stall = add<Text> ("price_stall");
		s.text_price_magicstore = add<Text> ("price_magicstore");
		// The four lists cover items 0 to 16 in order: 0–4 in the store, 5–10 in store2, 11–12 at
		// the stall and 13–16 at the magic store.
		s.list_store_arr = list ("store_item_", 0, 1, 2, 3, 4);
		s.list_store2_arr = list ("store2_item_", 5, 6, 7, 8, 9, 10);
		s.list_stall_arr = list ("stall_item_", 11, 12);
		s.list_magicstore_arr = list ("magicstore_item_", 13, 14, 15, 16);
	}

	static void build_field (){
		string[] npcs = { "01_buyer_h2", "02_sot_h2", "box_machine_zombie", "04_bank_h", "05_gamble_h", "06_pub_h", "10_store_h",
			"12_store2_h", "07_stall_h2", "09_masic_h2", "11_trade_quest", "npc_20_quest", "npc_21_quest", "npc_26_quest",
			"npc_29_quest", "npc_59_quest", "icon_in_sleep", "box_machine_gold", "box_machine_drug", "box_machine_vaccine", "box_machine_help" };
		// Every NPC is a bare object tagged "npc".
		foreach (string npc in npcs) obj (npc, null, true, "npc");
		// map number -> the spot it leads to, as in store_stats.buy_map_teleport; 22 is home
		int[] maps = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 22 };
		// maps[i] pairs with spots[i], so map 3 leads to spot 52.
		int[] spots = { 47, 46, 48, 52, 70, 58, 62, 60, 56, 64, 68, 77 };
		for (int i = 0; i < maps.Length; i++) {
			// Each spot is named by its spot number, such as spot_52, and tagged "spot".
			// spot_script passes its two numbers on when the Player enters.
			spot_script spot = add<spot_script> ("spot_" + spots [i], null, true, "spot");
			spot.spot_num = spots [i];
			spot.GPS_num = maps [i];
		}
		obj ("bullet", null, true, "bullet");
		obj ("cameralimit", null, true, "cameralimit");
		obj ("NPC_talk", null, true, "NPC_talk");
		// Forty-seven field objects, one per object_arr row and 5 units apart. Each has a hidden
		// hp frame holding a grade sprite and a bar.
		for (int i = 0; i < 47; i++) {
			GameObject field = obj ("object_" + i, null, true, "object", 5 * i);
			field.AddComponent<Animator> ();
			GameObject frame = obj ("hp_frame_" + i, field, false);
			SpriteRenderer grade = frame.AddComponent<SpriteRenderer> ();
			GameObject bar = obj ("hp_bar_" + i, frame);
			// Objects 0 to 42 get object_script and 43 to 46 get object_mob_script. Only object 39
			// has safe_num 1.
			if (i < 43) {
				object_script o = field.AddComponent<object_script> ();
				o.object_num = i;
				o.hp_bar = bar;
				o.hp_frame = frame;
				o.hp_grade_frame = grade;
				o.safe_num = i == 39 ? 1 : 0;
			} else {
				object_mob_script o = field.AddComponent<object_mob_script> ();
				o.object_num = i;
				o.hp_bar = bar;
				o.hp_frame = frame;
				o.hp_grade_frame = grade;
			}
		}
		GameObject pill = obj ("effect_pill");
		// The pill effect has two digit children, each with a SpriteRenderer.
		pill.AddComponent<destroy_pill_effect> ().num = objs ("pill_num_", 2, true, pill);
		foreach (GameObject digit in pill.GetComponent<destroy_pill_effect> ().num) digit.AddComponent<SpriteRenderer> ();
		Engine.to_prefab (pill);
		for (int i = 0; i < 3; i++) {
			object_machine machine = add<object_machine> ("machine_" + i);
			machine.gameObject.AddComponent<Animator> ();
			machine.machine_num = i;
			// The same pill object is passed to to_prefab and also kept as every machine's
			// attack_effect.
			machine.attack_effect = pill;
		}
	}
}
