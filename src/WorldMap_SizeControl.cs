/*
 * Pinch-zooms this object. While two or more touches exist, each frame compares the finger
 * distance with the last stored distance and raises or lowers size_ratio by size_weight per
 * second, clamped to 1 to 10. A changed ratio becomes the x and y scale, and the position is
 * multiplied by the new-to-old ratio. An initTouchDist of -1 means no pinch is in progress.
 */
using UnityEngine;

public class WorldMap_SizeControl : MonoBehaviour {
	
	private	float	initTouchDist;
	private	float	size_ratio;
	private	float	last_ratio;
	private	Vector3	save_pos;
	private	float	size_weight = 4.0f;
	
	void Start() {
		initTouchDist = -1;
		size_ratio = 1.0f;
		last_ratio = 1.0f;
	}
	// Update is called once per frame
	void Update () {

		bool changed = false;

		if (Input.touchCount > 1)
		{
			float dist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
		
			if (initTouchDist == -1)
			{
				save_pos = gameObject.transform.position;
				initTouchDist = dist;
			}
			else
			{
				// Changes within 1% skip the update of initTouchDist, so slow movements build up
				// until they cross the 1% band.
				if (dist < initTouchDist * 1.01 && dist > initTouchDist)
					return;
				if (dist > initTouchDist * 0.99 && dist < initTouchDist)
					return;
				
				if (dist > initTouchDist)
				{
					changed = true;
					size_ratio +=  size_weight * Time.deltaTime;
					if (size_ratio > 10)
						size_ratio = 10;
				}
				else if (dist < initTouchDist)
				{
					changed = true;
					size_ratio -= size_weight * Time.deltaTime;
					if (size_ratio < 1)
						size_ratio = 1;
				}
				
				initTouchDist = dist;
			}
		}
		else
		{
			initTouchDist = -1;
			save_pos = gameObject.transform.position;
		}
		
		if (changed)
		{
			gameObject.transform.localScale = new Vector3(size_ratio, size_ratio, 1);
	
			Vector3	pos = gameObject.transform.position;
			// Example: going from ratio 2 to 2.2 moves x from 1.5 to 1.65.
			pos.x = pos.x * (size_ratio / last_ratio);
			pos.y = pos.y * (size_ratio / last_ratio);
			gameObject.transform.position = pos;
			last_ratio = size_ratio;
		}
	}
}
