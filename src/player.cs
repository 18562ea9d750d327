/*
 * Drives the player character: Update polls the joystick's horizontal axis, move turns it into a
 * Rigidbody2D velocity and a facing, and the animators receive the move and trash states each
 * frame. Trigger contacts record what the player stands at in coll and coll_num, with 0 for
 * nothing, 1 for an npc and 2 for a map spot, and attack, run from the action button, uses that
 * record to open a UI, teleport or swing. Bullets cost health and talk zones show a random speech
 * sprite. State shared with other scripts lives in h.script._world.
 */
using UnityEngine;

public class player : MonoBehaviour {
	public int spot_stats;	//맵 이동 변수
	public GameObject[] spot_object;	//맵 이동 캠프 오브젝트

	private Rigidbody2D rb2d;
	private Vector3 objectScale;
	public Animator anim;
	private Animator anim_cart;
	private Animator anim_trash;
	private SpriteRenderer talk_com;

	public GameObject player_object_one;	//캐릭터 고정 오브젝트
	public GameObject player_object;	//캐릭터 오브젝트
	public GameObject atk_object;	//공격 오브젝트
	public GameObject atk_spot;		//공격 오브젝트를 얻기 위한 위치
	public GameObject trush_object;	//캐릭터 쓰레기 오브젝트
	public GameObject[] cart_object;	//수레 오브젝트
	private int coll_num;	//충돌한 npc 번호
	private int coll;		//코루틴 중첩 방지
	public GameObject effect_broken; //몬스터 파괴 이펙트
	public GameObject effect_field_coin;	//몬스터 드랍 이펙트
	public GameObject[] btn_move;	//방향 전환 버튼
	public Sprite[] btn_move_downimg;	//방향 전환 버튼 스프라이트
	public GameObject frame_talk;//npc 대화 틀
	public GameObject sprite_talk;//npc 대화 스프라이트
	public Sprite[] talk;//npc 대화 종류

	public chr_joystick joystick; //조이 스틱
	public Vector3 movevector;
	private Touch tempTouchs;

	// Use this for initialization
	void Start () {
		// anim is public and attack reaches it through h.script._player, so Start must have run
		// before the first swing.
		anim = player_object.GetComponent<Animator> ();
		anim_trash = trush_object.GetComponent<Animator> ();
		// Velocity goes to player_object_one, while facing flips below change this object's
		// transform.
		rb2d = player_object_one.GetComponent<Rigidbody2D> ();
		talk_com = sprite_talk.GetComponent<SpriteRenderer> ();
		cart_set ();
	}

	//클래스선택, 수레강화에서 수레를 바꾸었을 때를 대비해 만든 함수
	public void cart_set(){
		// anim_cart caches the animator of the current use_cart; it must be called again after
		// use_cart changes, or Update keeps driving the old cart's animator.
		anim_cart = cart_object [h.script._world.use_cart].GetComponent<Animator> ();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.CompareTag ("cameralimit")) //카메라 제한 걸림
		{
			h.script._world.cameralimit_stats = 1;
		}
		else if(col.gameObject.CompareTag ("npc")){
			// coll is set for any npc tag, but coll_num only for the names listed; any other name
			// leaves the previous coll_num in place.
			coll = 1;
			h.script._world.actionbutton_icon.GetComponent<UnityEngine.UI.Image>().sprite = h.script._world.action_icon[1];
			// Names map to UI numbers later passed to ui_enter_with_talk or ui_enter_with_sound;
			// the quest npcs share 12 and choose their panel through ui_sub_enter at contact time,
			// before the action button is pressed.
			if(col.gameObject.name.Equals("01_buyer_h2")){
				coll_num = 17;
			}
			else if(col.gameObject.name.Equals("02_sot_h2")){
				coll_num = 5;
			}
			else if(col.gameObject.name.Equals("box_machine_zombie")){
				coll_num = 15;
			}
			else if(col.gameObject.name.Equals("04_bank_h")){
				coll_num = 6;
			}
			else if(col.gameObject.name.Equals("05_gamble_h")){
				coll_num = 9;
			}
			else if(col.gameObject.name.Equals("06_pub_h")){
				coll_num = 4;
			}
			else if(col.gameObject.name.Equals("10_store_h")){
				coll_num = 7;
			}
			else if(col.gameObject.name.Equals("12_store2_h")){
				coll_num = 22;
			}
			else if(col.gameObject.name.Equals("07_stall_h2")){
				coll_num = 8;
			}
			else if(col.gameObject.name.Equals("09_masic_h2")){
				coll_num = 10;
			}
			else if(col.gameObject.name.Equals("11_trade_quest")){
				coll_num = 12;
				h.script._world.ui_sub_enter(1);
			}
			else if(col.gameObject.name.Equals("npc_20_quest")){
				coll_num = 12;
				h.script._world.ui_sub_enter(2);
			}
			else if(col.gameObject.name.Equals("npc_21_quest")){
				coll_num = 12;
				h.script._world.ui_sub_enter(3);
			}
			else if(col.gameObject.name.Equals("npc_26_quest")){
				coll_num = 12;
				h.script._world.ui_sub_enter(4);
			}
			else if(col.gameObject.name.Equals("npc_29_quest")){
				coll_num = 12;
				h.script._world.ui_sub_enter(5);
			}
			else if(col.gameObject.name.Equals("npc_59_quest")){
				coll_num = 12;
				h.script._world.ui_sub_enter(6);
			}
			else if(col.gameObject.name.Equals("icon_in_sleep")){
				coll_num = 12;
				h.script._world.ui_sub_enter(0);
			}
			else if(col.gameObject.name.Equals("box_machine_gold")){
				coll_num = 27;
			}
			else if(col.gameObject.name.Equals("box_machine_drug")){
				coll_num = 28;
			}
			else if(col.gameObject.name.Equals("box_machine_vaccine")){
				coll_num = 30;
			}
			else if(col.gameObject.name.Equals("box_machine_help")){
				coll_num = 26;
			}
		}
		else if(col.gameObject.CompareTag ("spot")){
			coll = 2;
			h.script._world.actionbutton_icon.GetComponent<UnityEngine.UI.Image>().sprite = h.script._world.action_icon[2];
		}
		
		//npc 대화
		if (col.gameObject.CompareTag("bullet")){//좀비가 탄 수레에 닿았을 때
			h.script._world.effect_damage();
			// Damage is 10 minus defence, floored at 1: defence 4 costs 6 HP and defence 12 costs
			// 1.
			if(h.script._player_stats.player_def >= 10){
				h.script._world.player_HP -= 1;
			}
			else{
				h.script._world.player_HP -= (10-h.script._player_stats.player_def);
			}
			h.script._world.check_PlayerhelthData(); 
		}
		else if (col.gameObject.CompareTag("NPC_talk")){
			frame_talk.SetActive(true);
			// Integer Random.Range excludes the upper bound, so any index of talk can be chosen.
			int rand_talk = Random.Range (0, talk.Length);
			talk_com.sprite = talk[rand_talk];
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.CompareTag ("cameralimit")) //카메라 제한 해제
		{
			h.script._world.cameralimit_stats = 0;
		}
		else if(col.gameObject.CompareTag ("NPC_talk")){//npc 대화 해제
			frame_talk.SetActive(false);
		}
		else if(!col.gameObject.CompareTag ("coin")){
			coll = 0;
			h.script._world.actionbutton_icon.GetComponent<UnityEngine.UI.Image>().sprite = h.script._world.action_icon[0];
		}
	}

	//actionbutton을 클릭했을 때
	public void attack()
	{
		if (coll == 1) {
			// Numbers below 26 other than 15 open with talk, for example 17; 15 and 26 to 30 open
			// with sound.
			if(coll_num < 26 && coll_num != 15){
				h.script._world.ui_enter_with_talk (coll_num);
			}
			else{//NPC 대화 생기기 전에 만든 타입들
				h.script._world.ui_enter_with_sound(coll_num);
			}
		}
		else if(coll == 2){
			move_spot (spot_stats);
		}
		else{
			// A swing only starts while chr_attackstop is 0 and sets it to 1, so presses while it
			// is 1 skip the swing; attack_on is set on every press either way.
			if (h.script._world.chr_attackstop == 0) {
				h.script._world.chr_attackstop = 1;
				// The value is 0 or 1 and picks one of two animations and sounds; atk_active moves
				// the attack collider to atk_spot first.
				int rand_att_sound = Random.Range (0, 2);
				if (rand_att_sound == 0) {
					h.script._player.atk_active ();
					h.script._player.anim.SetTrigger ("attack_0");
					h.script._world.sound_play(15);
				}
				else{
					h.script._player.atk_active ();
					h.script._player.anim.SetTrigger ("attack_1");
					h.script._world.sound_play(16);
				}
			}
			h.script._world.attack_on = 1;
		}
	}
	//맵 이동
	//노을에선 이동 불가능으로 수정 - 15/8/26
	public void move_spot(int a){
		// Spot 70 is refused with system text 17 while time_stats is 3; ui_clear and check_minimee
		// run whether or not the move happened.
		if (a == 70) {//아티지옥으로 이동할 때
			if (h.script._world.time_stats == 3) {//노을일 때
				h.script._world.effect_systemtext (17);
			}
			else{//노을이 아닐 때
				move_spot_sub(a);
			}
		}
		else{//아니면
			move_spot_sub(a);
		}
		h.script._world.ui_clear ();
		h.script._world.check_minimee ();
	}

	void move_spot_sub(int a){
		player_object_one.transform.position = spot_object [a].transform.position;
		h.script._world.playerGPS = h.script._world.playerGPS_target;
		h.script._world.sound_play(10);
	}

	//공격 키를 누르면 위치를 바꿔준다.
	public void atk_active(){
		atk_object.transform.position = atk_spot.transform.position;
	}

	//방향버튼
	public void check_move_btn(){
		// State 1 shows sprites 1 and 2, state 2 shows 0 and 3, and any other state shows 0 and 2.
		if (h.script._world.chr_movestats == 1) {
			btn_move [0].GetComponent<UnityEngine.UI.Image> ().sprite = btn_move_downimg [1];
			btn_move [1].GetComponent<UnityEngine.UI.Image> ().sprite = btn_move_downimg [2];
		}
		else if (h.script._world.chr_movestats == 2) {
			btn_move [0].GetComponent<UnityEngine.UI.Image> ().sprite = btn_move_downimg [0];
			btn_move [1].GetComponent<UnityEngine.UI.Image> ().sprite = btn_move_downimg [3];
		}
		else {
			btn_move [0].GetComponent<UnityEngine.UI.Image> ().sprite = btn_move_downimg [0];
			btn_move [1].GetComponent<UnityEngine.UI.Image> ().sprite = btn_move_downimg [2];
		}
	}

	void move(){

		// While attacking no velocity is set, and with x exactly 0 neither branch runs, so the
		// previous velocity is left as it was.
		if (h.script._world.chr_attackstop == 0) {
			if (movevector.x < 0) {

				h.script._world.chr_movestats = 1;
				if(h.script._world.fever_onoff == true){
				// Speed is (player_speed + item speed + skill 2 level times speedlevelplus) times
				// speed_down, plus 0.25 inside during fever. Example: 2 + 0.5 + 3 × 0.1 = 2.8, or
				// 3.05 in fever, negated to move left.
				rb2d.velocity = new Vector2 (-((h.script._player_stats.player_speed + 0.25f + h.script._player_stats.itemeffect_speed + h.script._player_stats.player_arr[2].player_skilllevel*h.script._player_stats.speedlevelplus)*h.script._player_stats.speed_down), rb2d.velocity.y);
				}
				else{
					rb2d.velocity = new Vector2 (-((h.script._player_stats.player_speed + h.script._player_stats.itemeffect_speed + h.script._player_stats.player_arr[2].player_skilllevel*h.script._player_stats.speedlevelplus)*h.script._player_stats.speed_down), rb2d.velocity.y);
				}
				// The sign of scale x sets facing; frame_talk receives the same scale so the
				// speech frame flips with the character.
				objectScale = transform.localScale;
				objectScale.x = -Mathf.Abs (objectScale.x);
				transform.localScale = objectScale;
				objectScale.x = -Mathf.Abs (objectScale.x);
				frame_talk.transform.localScale = objectScale;
			}
			
			if (movevector.x > 0) {
				h.script._world.chr_movestats = 2;
				if(h.script._world.fever_onoff == true){
					rb2d.velocity = new Vector2 ((h.script._player_stats.player_speed + 0.25f + h.script._player_stats.itemeffect_speed + h.script._player_stats.player_arr[2].player_skilllevel*h.script._player_stats.speedlevelplus)*h.script._player_stats.speed_down, rb2d.velocity.y);
				}
				else{
					rb2d.velocity = new Vector2 ((h.script._player_stats.player_speed + h.script._player_stats.itemeffect_speed + h.script._player_stats.player_arr[2].player_skilllevel*h.script._player_stats.speedlevelplus)*h.script._player_stats.speed_down, rb2d.velocity.y);
				}
				objectScale = transform.localScale;
				objectScale.x = Mathf.Abs (objectScale.x);
				transform.localScale = objectScale;
				frame_talk.transform.localScale = objectScale;
			}
		}
		// Runs every frame, even while attacking, so the buttons always match chr_movestats.
		check_move_btn ();
	}

	private Vector3 poll_input() {
		
		Vector3 dir = Vector3.zero;
		// Only the horizontal axis is read; a length above 1 is normalized, so 1.5 becomes 1.
		dir.x = joystick.Horizontal();
		
		if(dir.magnitude > 1)
			dir.Normalize();
		
		return dir;
	}
	
	void Update(){
			
			movevector = poll_input ();
			move ();
		
			// The animators receive the stored chr_movestats each frame rather than the live
			// input.
			anim.SetFloat ("movestats", h.script._world.chr_movestats);
			anim_cart.SetFloat ("movestats_cart", h.script._world.chr_movestats);
			anim_trash.SetFloat ("trash_stauts", h.script._world.trash_stauts);
			anim_trash.SetFloat ("movestats", h.script._world.chr_movestats);

	}
}
