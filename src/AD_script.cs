/*
 * Shows an advertisement through Unity Ads when play_AD is called.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AD_script : MonoBehaviour {
	public void play_AD(){
		Advertisement.Show ();
	}
}
