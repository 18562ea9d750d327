using UnityEngine;

public class quest_stats : MonoBehaviour {
	/// <summary>
	/// Progress count of each quest, 0 to 28.
	/// </summary>
	public int[] quest_num = new int[29];

	public void quest_plus(int quest, int amount){
		quest_num [quest] += amount;
	}
}
