/*
 * Pans this object with a single-finger drag. With no touches, Update clamps the object back into
 * bounds; with more than one finger it cancels the drag. A mouse press records the start point,
 * and later frames move the object by the change as a percentage of screen size times speed.
 * adjust_pos computes scale-based limits and tweens to the clamped position, with moving blocking
 * overlap for 0.25 seconds.
 */
using UnityEngine;

public class WorldMap_moving : MonoBehaviour {
	
	private	Vector3 	last_mouse_pos;
	private	Vector3 	now_mouse_pos;
	
	private	bool		clicked;
	private	bool		moving;
	
	private	float		speed = 0.11f;
	
	// Use this for initialization
	void Start () {
		
		clicked = false;
		moving = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Because touchCount is checked first, this runs on every touch-free frame, and a tween
		// starts every 0.25 s even inside the bounds.
		if (Input.touchCount == 0)
		{
			adjust_pos();
		}
		else if (Input.touchCount != 1)
		{
			clicked = false;
		}
		else if (Input.GetMouseButtonDown(0))
		{
			clicked = true;
			last_mouse_pos = Input.mousePosition;
		}
		
		else if (Input.GetMouseButtonUp(0) && clicked)
		{
			clicked = false;
		}
		
		else if (clicked)
		{
			now_mouse_pos = Input.mousePosition;
			
			// Example: a 96-pixel move on a 1920-pixel-wide screen gives 5, times 0.11 is 0.55
			// units.
			float	y_difference = (now_mouse_pos.y - last_mouse_pos.y) / Screen.height * 100;
			float	x_difference = (now_mouse_pos.x - last_mouse_pos.x) / Screen.width * 100;
			
			Vector3	pos = gameObject.transform.position;
			pos.y += y_difference * speed;
			pos.x += x_difference * speed;
			
			gameObject.transform.position = pos;
			
			last_mouse_pos = now_mouse_pos;
		}
	}
	
	public void adjust_pos() {
		if (!moving)
		{
			moving = true;
			Vector3	scale = gameObject.transform.localScale;
			float	scale_x = scale.x;
			float	scale_y = scale.y;
			
			// Example: scale 1.5 gives x limits of ±1.5 and a y limit of 0, because (1.5 - 2) * 2
			// is negative and is raised to 0.
			float 	right_limit = (scale_x - 1) * 3;
			float 	left_limit = - right_limit;
			
			float 	top_limit = (scale_y - 2) * 2;
			if (top_limit < 0)
				top_limit = 0;
			float 	bottom_limit = - top_limit;
			Vector3	pos = gameObject.transform.position;
			if (pos.x < left_limit)
				pos.x = left_limit;
			if (pos.x > right_limit)
				pos.x = right_limit;
			
			if (pos.y < bottom_limit)
				pos.y = bottom_limit;
			if (pos.y > top_limit)
				pos.y = top_limit;
			
			LeanTweenJ.Move_x(gameObject, pos.x, 0.2f, LeanTweenType.linear);
			LeanTweenJ.Move_y(gameObject, pos.y, 0.2f, LeanTweenType.linear);
			
			// Clears moving 0.25 s later, just after the 0.2 s tweens finish.
			Invoke("end_moving", 0.25f);
		}
	}
	
	void end_moving() {
		moving = false;
	}
}
