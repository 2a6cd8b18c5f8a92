/*
 * Each frame, a fresh left-click casts a ray from the main camera through the pointer, and a hit
 * on a collider tagged hitTag is passed to the method named targetMethod on target.
 */
using UnityEngine;

public class ClickCheck : MonoBehaviour {

	public string hitTag;
	public GameObject target;
	public string targetMethod;

	RaycastHit hit;

	void Update () {
		InputCheck();
	}

	Vector3 InputCheck () {
		Vector3 clickPosition = new Vector3();

		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			// The ray reaches at most 100 units, and the debug ray drawn below uses the same
			// length.
			if (Physics.Raycast(ray, out hit, 100f) && hit.transform.tag == hitTag) {
				target.SendMessage(targetMethod, hit);
				clickPosition = Input.mousePosition;
			}

			Debug.DrawRay(ray.origin, ray.direction * 100f, Color.blue);
		}

		return clickPosition;
	}
}
