using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick: a drag sets the input, -1..1 across its radius; letting go sets 0.
/// </summary>
public class chr_joystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler {
	public float radius = 50f;
	private Vector3 input_vector;

	public void OnDrag(PointerEventData ped){
		input_vector = (Vector3)ped.position - transform.position;
		input_vector = input_vector * (1f / radius);
		if (input_vector.magnitude > 1)
			input_vector.Normalize ();
	}

	public void OnPointerDown(PointerEventData ped){
		OnDrag (ped);
	}

	public void OnPointerUp(PointerEventData ped){
		input_vector = Vector3.zero;
	}

	public float Horizontal(){
		return input_vector.x;
	}
}
