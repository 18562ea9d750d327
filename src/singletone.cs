/// <summary>
/// The settings shared by the intro and Mainplay scenes; one instance for the whole run.
/// </summary>
public class singletone {
	public static singletone Instance = new singletone ();
	public int lang_num;
	public int first_time;
	public int ending_complete;
	public int BGM_onoff;
	public int effect_sound_onoff;
}
