/*
 * Runs the title screen: Start restores language, first-run, ending and sound flags from
 * SecurityPlayerPrefs into singletone, highlights the chosen language and mutes audio as stored. A
 * first run opens the language popup and sends Start through the intro pages, while later runs
 * load Mainplay directly and offer a separate intro button. Popup buttons play menu clip 0 to
 * open, 2 to close and 1 for a language pick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class intro_script : MonoBehaviour {
	public GameObject pop_loading;
	public GameObject pop_lang_selet;
	public GameObject pop_other_games;
	public GameObject[] btn_lang;
	public Sprite[] btn_sprite;
	public GameObject pop_intro;
	public GameObject[] intro;
	private int intro_num;
	public AudioClip[] sound_menu_intro;
	public GameObject btn_start_withintro;
	public GameObject sound_object;
	public GameObject close_sliding_duck;

	// Use this for initialization
	void Start () {
		// Values are stored as strings and parsed back; a missing key reads as "0", meaning first
		// run, first language and sound not muted.
		singletone.Instance.lang_num = int.Parse (SecurityPlayerPrefs.GetString ("lang_num", "0"));
		singletone.Instance.first_time = int.Parse (SecurityPlayerPrefs.GetString ("first_time", "0"));
		singletone.Instance.ending_complete = int.Parse (SecurityPlayerPrefs.GetString ("Ending_complete", "0"));
		singletone.Instance.BGM_onoff = int.Parse (SecurityPlayerPrefs.GetString ("BGM_onoff", "0"));
		singletone.Instance.effect_sound_onoff = int.Parse (SecurityPlayerPrefs.GetString ("Effect_sound_onoff", "0"));
		check_lang ();
		check_intro_sound ();
		// With first_time 0 the language popup opens at once and the replay-intro button stays
		// hidden.
		if (singletone.Instance.first_time == 0) {
			btn_start_withintro.SetActive (false);
			pop_lang_selet.SetActive (true);
		} else {
			btn_start_withintro.SetActive (true);
			pop_lang_selet.SetActive (false);
		}
	}

	public void btn_game_start(){
		if (singletone.Instance.first_time == 0) {
			pop_intro.SetActive (true);
		} else {
			pop_loading.SetActive (true);
			SceneManager.LoadScene ("Mainplay");
		}
	}

	public void btn_game_start_withintro(){
		pop_intro.SetActive (true);
	}

	/// <summary>
	/// The pick is saved at once, so the next Start restores it.
	/// </summary>
	public void btn_Language(int lang_index){
		singletone.Instance.lang_num = lang_index;
		check_lang ();
		GetComponent<AudioSource> ().PlayOneShot (sound_menu_intro [1], 1f);
		SecurityPlayerPrefs.SetString ("lang_num", singletone.Instance.lang_num.ToString ());
		SecurityPlayerPrefs.Save ();
	}

	public void check_lang(){
		// Every button gets the unselected sprite before the chosen one gets sprite 1, so one
		// stays highlighted; lang_num must be a valid btn_lang index.
		for (int i = 0; i < btn_lang.Length; i++) {
			btn_lang [i].GetComponent<Image> ().sprite = btn_sprite [0];
		}
		btn_lang [singletone.Instance.lang_num].GetComponent<Image> ().sprite = btn_sprite [1];
	}

	public void check_intro_sound(){
		// A stored 1 means muted: music through sound_object, effects through this object's
		// AudioSource.
		if (singletone.Instance.BGM_onoff == 1) {
			sound_object.GetComponent<AudioSource> ().volume = 0f;
		}
		if (singletone.Instance.effect_sound_onoff == 1) {
			GetComponent<AudioSource> ().volume = 0f;
		}
	}

	public void btn_pop_lang_active(){
		GetComponent<AudioSource> ().PlayOneShot (sound_menu_intro [0], 1f);
		pop_lang_selet.SetActive (true);
	}

	public void btn_pop_lang_unactive(){
		GetComponent<AudioSource> ().PlayOneShot (sound_menu_intro [2], 1f);
		pop_lang_selet.SetActive (false);
	}

	public void btn_pop_othergames_active(){
		GetComponent<AudioSource> ().PlayOneShot (sound_menu_intro [0], 1f);
		pop_other_games.SetActive (true);
	}

	public void btn_pop_othergames_unactive(){
		GetComponent<AudioSource> ().PlayOneShot (sound_menu_intro [2], 1f);
		pop_other_games.SetActive (false);
	}

	public void btn_storelink(int link_num){
		switch (link_num) {
		case 0:
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.jalleno.mandoo");
			break;
		case 1:
			break;
		case 2:
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.alvotia.slidingduck");
			break;
		case 3:
			break;
		}
	}

	public void btn_intro_next(){
		// intro_num starts at 0 and rises to at most 11, one page shown at a time; next on page 11
		// loads Mainplay, so intro needs at least 12 entries.
		if (intro_num <= 10) {
			intro_num++;
			for (int i = 0; i < intro.Length; i++) {
				intro [i].SetActive (false);
			}
			intro [intro_num].SetActive (true);
		} else {
			pop_loading.SetActive (true);
			SceneManager.LoadScene ("Mainplay");
		}
	}

	public void btn_intro_back(){
		// Going back stops at page 0.
		if (intro_num >= 1) {
			intro_num--;
			for (int i = 0; i < intro.Length; i++) {
				intro [i].SetActive (false);
			}
			intro [intro_num].SetActive (true);
		}
	}
}
