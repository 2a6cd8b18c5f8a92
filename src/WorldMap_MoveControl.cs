/*
 * Pans this object with one- or two-finger drags and eases it back inside scale-based bounds when
 * no finger is down. A press records a reference point: the single touch, or the midpoint of two.
 * Later frames move the object by the screen-relative change times speed. A switch between one and
 * two fingers only moves the reference point. adjust_pos clamps the position and tweens to it,
 * with moving and a delayed end_moving stopping new corrections while a tween runs.
 */
using UnityEngine;

public class WorldMap_MoveControl : MonoBehaviour {
	
	private	Vector3 	last_mouse_pos;
	private	Vector3 	now_mouse_pos;
	
	private	bool		clicked;
	private	bool		moving;
	
	private	int			last_touchCount = 0;
	private	float		speed = 0.11f;
	
	// Use this for initialization
	void Start () {
		last_touchCount = 0;
		clicked = false;
		moving = false;
	}
	
	// Update is called once per frame
	void Update () {
		// With no touches, every frame tries to clamp the position and clears the drag state.
		if (Input.touchCount == 0)
		{
			adjust_pos();
			last_touchCount = 0;
			clicked = false;
			
		}
		else if (Input.GetMouseButtonDown(0))
		{
			clicked = true;
			
			if (Input.touchCount == 1)
			{
				print ("juje down " + Input.touchCount);
				last_touchCount = 1;
				last_mouse_pos = Input.mousePosition;
			}
			else if (Input.touchCount > 1)
			{
				print ("juje down " + Input.touchCount);
				
				last_touchCount = 2;
				Vector3	pos1 = Input.GetTouch(0).position;
				Vector3	pos2 = Input.GetTouch(1).position;
				last_mouse_pos = get_mid_pos(pos1, pos2);
			}
			
		}
		else if (Input.GetMouseButtonUp(0))
		{
			print ("juje up " + Input.touchCount);
			
			clicked = false;
		}
		
		else if (clicked)
		{
			int		touchCnt = Input.touchCount;
			
			// A change in finger count only rebases last_mouse_pos. Moving on this frame would
			// jump by the gap between the single touch and the two-finger midpoint.
			if (touchCnt == 1 && last_touchCount == 2)
			{
				last_mouse_pos = Input.mousePosition;
				last_touchCount = 1;
				return;
			}
			if (touchCnt == 2 && last_touchCount == 1)
			{
				Vector3 pos1 = Input.GetTouch(0).position;
				Vector3 pos2 = Input.GetTouch(1).position;
				last_mouse_pos = get_mid_pos(pos1, pos2);
				last_touchCount = 2;
				return;
			}
			
			if (touchCnt == 1) {
				now_mouse_pos = Input.mousePosition;
			}
			else if(touchCnt == 2){
				Vector3	pos1 = Input.GetTouch(0).position;
				Vector3 pos2 = Input.GetTouch(1).position;
				
				now_mouse_pos	= get_mid_pos(pos1, pos2);;
			}
			
			// The change is a percentage of screen size. Example: a 54-pixel rise on a 1080-pixel
			// screen gives 5, and times speed 0.11 moves y by 0.55 units.
			float	y_difference = (now_mouse_pos.y - last_mouse_pos.y) / Screen.height * 100;
			float	x_difference = (now_mouse_pos.x - last_mouse_pos.x) / Screen.width * 100;
			
			Vector3	pos = gameObject.transform.position;
			pos.y += y_difference * speed;
			pos.x += x_difference * speed;
			
			gameObject.transform.position = pos;
			
			// Each frame moves by only the change since the previous frame.
			last_mouse_pos = now_mouse_pos;
		}
	}
	
	private Vector3	get_mid_pos(Vector3 pos1, Vector3 pos2) {
		Vector3	new_pos;
		new_pos.x = (pos1.x + pos2.x)/ 2;
		new_pos.y = (pos1.y + pos2.y)/ 2;
		new_pos.z = (pos1.z + pos2.z)/ 2;
		return new_pos;
	}
	
	private	void adjust_pos() {
		if (!moving)
		{
			moving = true;
			Vector3	scale = gameObject.transform.localScale;
			float	scale_x = scale.x;
			float	scale_y = scale.y;
			
			// The limits grow with scale. At scale 3, x ranges over -6 to 6 and y over -2 to 2; y
			// stays fixed at 0 until the scale exceeds 2.
			float 	right_limit = (scale_x - 1) * 3;
			float 	left_limit = - right_limit;
			
			float 	top_limit = (scale_y - 2) * 2;
			if (top_limit < 0)
				top_limit = 0;
			float 	bottom_limit = - top_limit;
			Vector3	pos = gameObject.transform.position;
			
			bool	change	= false;
			
			if (pos.x < left_limit){
				change = true;
				pos.x = left_limit;
			}
			if (pos.x > right_limit){
				change = true;	
				pos.x = right_limit;
			}
			if (pos.y < bottom_limit) {
				change = true;
				pos.y = bottom_limit;
			}
			if (pos.y > top_limit) {
				change = true;
				pos.y = top_limit;
			}
			
			// moving stays true for 0.25 s, longer than the 0.2 s tweens, so no new correction
			// starts mid-tween; when no clamp is needed it clears at once.
			if (change) // modify possition
			{
				LeanTweenJ.Move_x(gameObject, pos.x, 0.2f, LeanTweenType.linear);
				LeanTweenJ.Move_y(gameObject, pos.y, 0.2f, LeanTweenType.linear);
				
				Invoke("end_moving", 0.25f);
			}
			else {
				moving = false;
			}
		}
	} // adjust_pos
	
	void end_moving() {
		moving = false;
	}
}
