/*
 * Holds inspector references to the shared game components and, on Awake, publishes itself as
 * h.script so other scripts can reach them.
 */
using UnityEngine;

public class GameScript : MonoBehaviour
{
	public player _player;
	public world_stats _world;
	public all_stats _all_stats;
	public inven_stats _inven_stats;
	public player_stats _player_stats;
	public store_stats _store_stats;
	public quest_stats _quest;
	public battle_script _battle;
	public AD_script _AD;
	public GPGSscript _GPGS;

	void Awake(){
		h.script = this;
	}
}
