/*
 * Holds the fixed game tables as serializable nested classes: machine output per level with
 * current stock, upgrade needs, field objects with hp, grade, exp and drops, sellable items,
 * carts, buyable items, cookie stakes and vaccine costs. The scene fills them, and world_stats
 * saves and loads machine stock and cart ownership.
 */
using UnityEngine;

/// <summary>
/// The game's data tables, filled by the scene.
/// </summary>
public class all_stats : MonoBehaviour {
	[System.Serializable]
	public class machine {
		public int[] num;	//레벨별 획득량
		public int item0_now;
		public int item1_now;
	}

	[System.Serializable]
	public class machine_upgrade {
		public int item0;
		public int item1;
		public int item0_max;
		public int item1_max;
	}

	[System.Serializable]
	public class field_object {
		public float max_hp;
		public int grade;
		public float exp;
		public int drop_num;
		public int[] drop_source;	//아이템 번호, 최대 개수 순
	}

	[System.Serializable]
	public class source {
		public Sprite sprite;
		public Sprite sprite_up;
		public int sell_price;
	}

	[System.Serializable]
	public class cart {
		/// <summary>
		/// Capacity that world_stats.check_weight compares player_weight against.
		/// </summary>
		public float weight;
		public int get;
		public float open_price;
	}

	[System.Serializable]
	public class item {
		public int buy_price;
		public float effect;
	}

	[System.Serializable]
	public class vaccine {
		public int gold;
		public int drug;
	}

	public machine[] machine_arr;
	public machine_upgrade[] machine_upgrade_arr;
	public field_object[] object_arr;
	public source[] source_arr;
	public cart[] cart_arr;
	public item[] item_arr;
	public int[] cookie_price_arr;
	public vaccine[] vaccine_arr;
}
