/*
 * Holds the player's level, experience, level points, per-skill progress and item-effect flags
 * that other scripts read when computing damage and speed. Spending goes through btn_stats_up,
 * skilllevel_up and check_player_stats, and gaining experience is followed by check_player_level;
 * both refresh text and gauges and then call Save_playerdata.
 */
using UnityEngine;

public class player_stats : MonoBehaviour {
	[SerializeField]
	public player_stats_arr[] player_arr;
	//레벨 포인트
	public int level_point;
	public UnityEngine.UI.Text text_level_point;//레벨 포인트 텍스트
	//공격력 상승 버프
	public int atk_plus_onoff;
	public GameObject atk_on_object;
	public UnityEngine.UI.Text text_atk_plustime;
	public int atk_plustime;
	//레벨 1부터 움직이지 않아서 보완...
	public int player_level;
	public UnityEngine.UI.Text text_player_level;
	public GameObject icon_levelup;
	public float player_exp;
	public UnityEngine.UI.Image gage_player_exp;
	//실제로 적용되는 스텟
	public float player_atk;
	public float player_def;
	public float player_speed;
	//스킬 레벨 비례 값
	public float atklevelplus;
	public float hplevelplus;

	[HideInInspector]
	public float itemeffect_atk;	//아이템 아티지옥 스킬석으로 증가하느 스텟 0.9 = 10%, 1.5 = 50%, 2.5 = 150%
	[HideInInspector]
	public float itemeffect_speed;//아이템 아우라 스킬석으로 증가하느 스텟 0.9 = 10%, 1.5 = 50%, 2.5 = 150%
	[HideInInspector]
	public bool itemeffect_exp;	//아이템 위엄의 스킬석으로 추가되는 스텟
	[HideInInspector]
	public bool itemeffect_fevertime;//아이템 화지옥 스킬석으로 추가되는 스텟
	[HideInInspector]
	public bool itemeffect_helth;//아이템 가책의 스킬석으로 추가되는 스텟
	[HideInInspector]
	public bool itemeffect_masic;//아이템 타락의 스킬석으로 추가되는 스텟
	[HideInInspector]
	public bool itemeffect_bat;//아이템 신뢰의 스킬석으로 추가되는 스텟
	
	public float speedlevelplus;
	[HideInInspector]
	public float speed_down;
	private AudioSource Audio_effect;
	public AudioClip[] sound_effect;
	[System.Serializable]
	public class player_stats_arr{
		public string name;
		public int player_skilllevel;
		public int max_skilllevel;
		public float player_skillexp;
		public UnityEngine.UI.Text text_skilllevel;
		public UnityEngine.UI.Image gage_skillexp;
		public GameObject max;
	}

	// 음향 효과
	public void effectsound_play(int a){
		gameObject.GetComponent<AudioSource>().PlayOneShot(sound_effect [a], 1f);
	}

	public void btn_stats_up(int a){
		// Skills already at max_skilllevel ignore presses without any message.
		if(player_arr[a].player_skilllevel < player_arr[a].max_skilllevel){
			if(level_point >= 3){
				level_point -= 3;
				// Each press costs 3 points and adds 1.9 skill exp; the level only rises at 10, so
				// the sixth press goes from 9.5 to 11.4, raising the level and leaving 1.4.
				player_arr[a].player_skillexp += 1.9f;
				skilllevel_up(a);
				check_player_stats();
			}
			else{
				h.script._world.effect_systemtext(4);//레벨포인트 부족
			}
		}
	}

	void skilllevel_up(int b){
		// At most one level per call, with the remainder carried into the next level.
		if(player_arr[b].player_skillexp >= 10){
			player_arr[b].player_skillexp -= 10;
			player_arr[b].player_skilllevel ++;
			h.script._world.effect(8);
		}
		else{
			h.script._world.sound_play(14);
		}
	}

	public void check_player_stats(){
		for(int i=0; i< player_arr.Length; i++){
			if(player_arr[i].player_skilllevel < player_arr[i].max_skilllevel){
				player_arr[i].text_skilllevel.text = string.Format ("<color=#4BCBFFFF>{0}</color>", player_arr[i].player_skilllevel);
				// Skill exp from 0 to 10 is mapped to a fill of 0 to 1 by multiplying by 0.1.
				player_arr[i].gage_skillexp.fillAmount = player_arr[i].player_skillexp*0.1f;
			}
			else{
				player_arr[i].text_skilllevel.text = string.Format ("<color=#F3E6D5FF>{0}</color>", player_arr[i].player_skilllevel);
				player_arr[i].gage_skillexp.fillAmount = 1;
				player_arr[i].max.SetActive(true);
			}
		}
		text_level_point.text = level_point.ToString ();
		check_icon_levelup ();
		h.script._world.Save_playerdata ();
	}

	public void check_player_level(){
		// The threshold is 3 + level × 2.8, so level 5 needs 17. level_up zeroes exp, so any
		// excess is dropped and the fill below uses the new level's threshold.
		if (player_exp >= (3 + player_level*2.8f)) {
			level_up();
		}
		gage_player_exp.fillAmount = player_exp/(3 + player_level*2.8f);
		text_player_level.text = player_level.ToString ();
		h.script._battle.battle_lv_text [0].text = string.Format ("{0} level", player_level);
		check_icon_levelup ();
		h.script._world.Save_playerdata ();
	}

	void level_up (){
		h.script._world.effect_level();
		player_exp = 0f;
		player_level++;
		// Ten points per level pay for three stat presses with one point left over.
		level_point += 10;
		Debug.Log((3 + player_level*2.8f).ToString());
		//quest
		h.script._quest.quest_plus(19,1);
		//google play 도전과제
		h.script._GPGS.Achievement ("ACHIEVEMENT_ID_PLACEHOLDER");
	}

	//공격력 상승 버프
	public void check_atkplus(){
		// The buff stays on while time remains at 1 or more; at 0 the flag and its icon are turned
		// off.
		if (atk_plustime >= 1) {
			text_atk_plustime.text = string.Format("{0}", h.script._world.timestring_return (atk_plustime));
		}
		else {
			atk_plus_onoff = 0;
			atk_on_object.SetActive(false);
		}
	}

	void check_icon_levelup(){
		// The icon appears once there are enough points for one stat press.
		if (level_point >= 3) {
			icon_levelup.SetActive(true);
		}
		else {
			icon_levelup.SetActive(false);
		}
	}

}
