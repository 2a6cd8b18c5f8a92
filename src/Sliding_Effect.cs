using UnityEngine;

/// <summary>
/// 스와이핑 후 발생하는 효과
/// </summary>
public class Sliding_Effect : MonoBehaviour 
{
	/// <summary>
	/// 효과를 받을 목록오브젝트
	/// </summary>
	[HideInInspector]
	public GameObject target_obj;
	
	/// <summary>
	/// 슬라이딩 초기 속도
	/// </summary>
	[HideInInspector]
	public float velocity;
	
	/// <summary>
	/// 리턴 모드 온오프
	/// </summary>
	[HideInInspector]
	public bool retun_mode;
	
	[HideInInspector]
	public Vector3 target_pos;
	
	[HideInInspector]
	public bool retuning;

    float last_target_y;
	
	public bool enable;
	
	float time;
	float return_time;
	
	
	public void Enable()
	{
		Disable();
		
		time = 0.0f;
		return_time = 0.0f;
		last_target_y = 0.0f;
		
		target_pos.y -= target_obj.transform.position.y;
		
		enable = true;
	}
	
	public void Disable()
	{
		enable = false;
	}

	/// <summary>
	/// 슬라인딩 업데이트부분
	/// </summary>
	void Update () {
		
		if (enable == false)
			return;
		
		float dtime = Time.deltaTime;
		
		time += dtime * 3.0f;
		
		if (time > 1)
		{
			Disable();
			return;
		}
		
		if (retun_mode == true)
		{
			
			return_time += dtime * 3.0f;
			
			if (return_time > 1)
			{
				return;
			}
			
			return_slide(dtime);
			
		}
		else	
		{
			go_slide(dtime);
		}
		
	}
	
	/// <summary>
	/// 스와이핑 액션을 끝내고나서 떨어지면서 발생하는 효과
	/// </summary>
	void go_slide(float delta_time)
	{
		float cos = velocity * Mathf.Cos(time * 90 * Mathf.Deg2Rad);
		
		float dy = cos * delta_time;
		
		Vector3 v = target_obj.transform.position;
		v.y += dy;
		target_obj.transform.position = v;
	}
	
	/// <summary>
	/// 목록이 상하로 위치한도를 넘어섰을때 자동으로 돌아가는 효과
	/// </summary>
	void return_slide(float delta_time)
	{
		float sin = target_pos.y * Mathf.Sin(return_time * 90 * Mathf.Deg2Rad);
		float dy = sin - last_target_y;
		last_target_y = sin;
		
		Vector3 v = target_obj.transform.position;
		v.y += dy;
		target_obj.transform.position = v;
	}
}
