using UnityEngine;

/// <summary>
/// On a map spot: when the Player enters it, the action button leads to spot_num, on map GPS_num.
/// </summary>
public class spot_script : MonoBehaviour {
	public int spot_num;
	public int GPS_num;

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.CompareTag ("Player")) {
			h.script._player.spot_stats = spot_num;
			h.script._world.playerGPS_target = GPS_num;
		}
	}
}
