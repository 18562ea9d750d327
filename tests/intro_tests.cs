/*
 * Drives the intro scene through the test base class's helpers. The tests check the language
 * picker on a first start, the settings read on later starts and the saved language choice. They
 * also cover the start button, the intro pages and their navigation, and the pop-ups with their
 * sounds and store links.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class intro_tests : play {
	[Fact]
	public void first_start_opens_the_language_picker_and_later_starts_read_the_settings (){
		start ("intro");
		Assert.True (shown ("pop_lang_selet"));
		Assert.False (shown ("btn_start_withintro"));
		start ("intro", "first_time", "1", "BGM_onoff", "1", "Effect_sound_onoff", "1");
		Assert.False (shown ("pop_lang_selet"));
		Assert.True (shown ("btn_start_withintro"));
		// With BGM_onoff and Effect_sound_onoff given as 1, both audio sources are expected at
		// volume 0, so 1 stands for sound turned off.
		Assert.Equal (0f, find ("sound_object").GetComponent<AudioSource> ().volume);
		Assert.Equal (0f, find ("intro").GetComponent<AudioSource> ().volume);
	}

	[Fact]
	public void a_chosen_language_is_highlighted_saved_and_read_at_the_next_start (){
		start ("intro");
		run ("intro btn_Language 1");
		Assert.Equal ("btn_lang_sprite_1", find ("btn_lang_1").GetComponent<Image> ().sprite.name);
		Assert.Equal ("btn_lang_sprite_0", find ("btn_lang_0").GetComponent<Image> ().sprite.name);
		// Because a fresh singletone is made before host.load, lang_num 1 can only come from the
		// saved choice and not from the earlier instance.
		singletone.Instance = new singletone ();
		host.load ("intro");
		Assert.Equal (1, singletone.Instance.lang_num);
	}

	[Fact]
	public void the_start_button_shows_the_pages_on_the_first_run_and_loads_mainplay_after (){
		start ("intro");
		run ("intro btn_game_start");
		Assert.True (shown ("pop_intro"));
		Assert.Null (find ("game"));
		start ("intro", "first_time", "1");
		run ("intro btn_game_start_withintro");
		Assert.True (shown ("pop_intro"));
		run ("intro btn_game_start");
		Assert.NotNull (find ("game"));
	}

	[Fact]
	public void the_pages_go_back_no_further_than_the_first_and_the_last_next_loads_mainplay (){
		start ("intro");
		run ("intro btn_game_start", "intro btn_intro_back");
		Assert.True (shown ("intro_page_0"));
		// The back pressed earlier on page 0 left page 0 shown; eleven nexts from there reach page
		// 11, the last.
		for (int i = 0; i < 11; i++) run ("intro btn_intro_next");
		Assert.True (shown ("intro_page_11"));
		Assert.False (shown ("intro_page_10"));
		run ("intro btn_intro_back");
		Assert.True (shown ("intro_page_10"));
		run ("intro btn_intro_next");
		// The next pressed on the last page is expected to print the line that the SceneManager
		// stub writes for Mainplay.
		Assert.Contains ("load scene: Mainplay", run ("intro btn_intro_next"));
		Assert.NotNull (find ("world"));
	}

	[Fact]
	public void pop_ups_open_and_close_with_their_sound_and_store_links_open_pages (){
		start ("intro", "first_time", "1");
		run ("intro btn_pop_othergames_active");
		Assert.True (shown ("pop_other_games"));
		Assert.Equal ("sound_menu_intro_0", last_sound ("intro"));
		run ("intro btn_pop_othergames_unactive", "intro btn_pop_lang_active");
		Assert.False (shown ("pop_other_games"));
		Assert.True (shown ("pop_lang_selet"));
		run ("intro btn_pop_lang_unactive");
		Assert.False (shown ("pop_lang_selet"));
		Assert.Equal ("sound_menu_intro_2", last_sound ("intro"));
		Assert.Contains ("open link: https://play.google.com/store/apps/details?id=com.jalleno.mandoo", run ("intro btn_storelink 0"));
		Assert.Contains ("id=com.alvotia.slidingduck", run ("intro btn_storelink 2"));
		// Store links 1 and 3 print nothing at all, so those indexes open no page.
		Assert.Equal ("", run ("intro btn_storelink 1", "intro btn_storelink 3"));
	}
}
