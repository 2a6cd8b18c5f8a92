/*
 * Drags target_obj vertically with the mouse, then passes a fling or snap-back to a Sliding_Effect
 * component on the same object. A press stops the effect and records the start point and time.
 * While the button is held, each frame moves the target by the mouse's y change converted to world
 * units. On release, velocity is the distance since the last direction change divided by the time
 * taken. When the target lies outside top_y..bottom_y, the effect is sent back to the nearer bound
 * instead.
 */
using UnityEngine;
using System;

public class Scroll_manager : MonoBehaviour 
{
	public float speed = 1;
	
	public GameObject target_obj;
	public float top_y; //顶点的y坐标
	public float bottom_y; //底部的y坐标
	Vector3 last_mouse_pos;
	Vector3 first_mouse_pos;
	Vector3 now_mouse_pos;
	float check_time; //检查是否需要返回计时器
	
	bool clicked = false;
	DateTime time_down;
	DateTime time_up;

	bool up = false;

	float camera_height;


	void Start () 
	{
		// Orthographic size is half the view height, so this is the screen's world height plus
		// one. Pixel deltas divided by Screen.height and multiplied by this become world units.
		camera_height = Camera.mainCamera.orthographicSize*2 + 1;
	
		GetComponent<Sliding_Effect>().target_obj = target_obj;
	}

	float all_delta_y;
	void Update () 
	{

		//检查点击
		if(Input.GetMouseButtonDown(0) && clicked == false)
		{
			all_delta_y = 0;
	
			clicked = true;

			GetComponent<Sliding_Effect>().Disable();

			last_mouse_pos = Input.mousePosition;
			first_mouse_pos = Input.mousePosition;
			time_down = DateTime.Now;
			return;
		}
		//检查放开
		else if(Input.GetMouseButtonUp(0) && clicked == true)
		{
			check_time = 0;

			clicked = false;

			GetComponent<Sliding_Effect>().Disable();

			time_up = DateTime.Now;

			//检查是否点击
			if(all_delta_y < Screen.height*0.01)
			{
				print(all_delta_y+" "+Screen.height*0.01);
				return;
			}

			now_mouse_pos = Input.mousePosition;

			float dis = now_mouse_pos.y - first_mouse_pos.y;

			TimeSpan ts = time_up - time_down;
			float second = (float)ts.TotalSeconds;

			// Example: 200 px in 0.5 s with camera_height 11, Screen.height 1080 and speed 1 gives
			// 200*11/1080/0.5 ≈ 4.07 units per second.
			float velocity = dis*camera_height / Screen.height * speed / second;

			//检查是否在远静态界面
			if(Is_Target_In_OutPosition())
			{
				GetComponent<Sliding_Effect>().retun_mode = true;
				GetComponent<Sliding_Effect>().target_pos = Get_Target_pos();
			}
			else
			{
				GetComponent<Sliding_Effect>().retun_mode = false;
			}
			
			GetComponent<Sliding_Effect>().velocity = velocity;
			
			GetComponent<Sliding_Effect>().Enable();

		}


		//滑动
		if(clicked == true)
		{
			GetComponent<Sliding_Effect>().Disable();

			now_mouse_pos = Input.mousePosition;

			float y_delta = now_mouse_pos.y - last_mouse_pos.y;
			if(now_mouse_pos.y != last_mouse_pos.y)
			{
				all_delta_y += Mathf.Abs(y_delta);
			}

			//检查是否是移动
			if(all_delta_y < Screen.height*0.01)
			{
				last_mouse_pos = now_mouse_pos;
				return;
			}

			//检查方向是否有变化
			if( (y_delta > 0 && up == false ) || (y_delta < 0 && up == true ) )
			{
				// Restarting the stroke on each reversal means only the last stroke sets the fling
				// velocity.
				first_mouse_pos = Input.mousePosition;

				time_down = DateTime.Now;
			}

			//检查方向
			if(y_delta > 0)
			{
				up = true;
			}
			else if(y_delta < 0)
			{
				up = false;
			}

			last_mouse_pos = now_mouse_pos;


			Vector3 target_pos = target_obj.transform.position;
			target_pos.y += y_delta*camera_height/Screen.height*speed;
			target_obj.transform.position = target_pos;
		}

		//计时检查是返回
		check_time += Time.deltaTime;
		if(check_time>0.1f)
		{
			if( Is_Target_In_OutPosition() )
			{
				Go_return();
				// The large negative value stops repeat returns until the next release resets the
				// timer to 0.
				check_time = -999999;
			}
		}
	}

	
	//检查目标是否在位置外
	bool Is_Target_In_OutPosition()
	{
		Vector3 target_pos = target_obj.transform.position;
		
		if(target_pos.y < top_y || target_pos.y > bottom_y)
		{
			return true;
		}
		
		return false;
	}
	
	//获取目标在内部位置
	Vector3 Get_Target_pos()
	{
		Vector3 target_pos = target_obj.transform.position;

		// Anything not below top_y is taken to have passed bottom_y.
		if(target_pos.y < top_y)
		{
			target_pos.y = top_y;
			return target_pos;
		}
		else
		{
			target_pos.y = bottom_y;
			return target_pos;
		}
	}

	//移动回来
	void Go_return()
	{
		GetComponent<Sliding_Effect>().retun_mode = true;
		GetComponent<Sliding_Effect>().target_pos = Get_Target_pos();
		GetComponent<Sliding_Effect>().Enable();
	}

}
