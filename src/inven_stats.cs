/*
 * Inspector-edited inventory and pocket slot data; object_mob_script treats an inven slot with
 * stats 1 as holding item_num of item, and stats 0 as empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class inven_stats : MonoBehaviour {
	[System.Serializable]
	public class inven
	{
		public GameObject inven_object;
		public GameObject inven_num_object;
		public Text inven_num_text;
		public int stats;
		public int item;
		public int item_num;
	}

	[System.Serializable]
	[SerializeField]
	public class pocket
	{
		public GameObject pocket_object;
		public int stats;
		public int item;
	}

	[SerializeField]
	public inven[] inven_arr;
	public pocket[] pocket_arr;
}
