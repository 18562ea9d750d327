/*
 * Coin launched upward with a random sideways push that vanishes after 3.5 to 5 seconds; touching
 * the player collects it for 2 gold.
 */
using UnityEngine;

public class effect_field_coin_script : MonoBehaviour {
	private Rigidbody2D object_coin;
	private GameObject parents_object;
	private Animator anim_get;
	private CircleCollider2D object_coin_col;
	// Use this for initialization
	void Start () {
		object_coin_col = gameObject.GetComponent<CircleCollider2D> ();
		anim_get = gameObject.GetComponent<Animator> ();
		object_coin = gameObject.GetComponent<Rigidbody2D> ();
		float random_x = Random.Range (-0.75f, 0.75f);
		float random_force = Random.Range (4.5f,9.5f);
		object_coin.AddForce ( new Vector2(random_x,2) *random_force);
		float destroy_time = Random.Range (3.5f, 5f);
		Destroy (gameObject, destroy_time);

	}



	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "Player") {
			// A trigger collider raises no further collision callbacks, so the same coin cannot
			// add gold twice while its "get" animation plays.
			object_coin_col.isTrigger = true;
			object_coin.constraints = RigidbodyConstraints2D.FreezePosition;
			h.script._world.sound_play (17);
			anim_get.SetTrigger ("get");
			h.script._world.gold += 2;
			h.script._world.check_moneyData ();
		}
	}
}
