using UnityEngine;

/// <summary>
/// 스크롤링 했을때 목록 오브젝트의 현재위치에 따라 스크롤바의 위치를 조정
/// </summary>
public class Scrollbar_manager : MonoBehaviour {
	
	[HideInInspector]
	public float foreground_top;
	[HideInInspector]
	public float foreground_bottom;
	
	public GameObject foreground_obj;
	
	public Scroll_manager scroll_manager;
	
	[HideInInspector]
	public float ori_scale_y;
	
	// Use this for initialization
	void Start () {
		ori_scale_y = foreground_obj.transform.localScale.y;
		
		/// 상하최대 움직일수 있는 위치 계산
		foreground_top = (1 - ori_scale_y) / 2.0f;
		foreground_bottom = -foreground_top;
	}
	
    // Update is called once per frame
    void Update ()
    {
    	/// 연결된 목록의 위치 계산
    	float target_y = scroll_manager.target_obj.transform.position.y;
        
        float now_pos_percent = (target_y - scroll_manager.top_y) / (scroll_manager.bottom_y - scroll_manager.top_y) * 100.0f;

		/// collider_bottom이 계산되지 않아, 모든 연산이 0으로 나누어지는 문제 발생시
		/// 그냥 스크롤바 출력하지 않음
		if (scroll_manager.bottom_y - scroll_manager.top_y == 0f)
		{
			foreach(Transform child in transform) child.gameObject.SetActiveRecursively(false);
			return;
		}
		else
		{
			foreach(Transform child in transform) child.gameObject.SetActiveRecursively(true);
		}
        
        /// 계산된 현재 퍼센테이지가 중앙이면 스크롤바도 중앙에서 시작(상하로 변하여 움직여야 하기때문)
        now_pos_percent -= 50.0f;
        
        /// 스크롤바 현재 위치 재계산 -> 틀어져있으니, 재계산..
        float cur_y = now_pos_percent * foreground_bottom / 50f;
        
        Vector3 v = foreground_obj.transform.localPosition;
        v.y = cur_y;
        foreground_obj.transform.localPosition = v;
        
        reArrange();
    	
    }
    
    /// <summary>
    /// 스크롤바의 현재위치에 따라 스케일를 재 계산
    /// </summary>
    void reArrange()
    {
    	if (foreground_obj.transform.localPosition.y > foreground_top)
    	{
    		float over = foreground_obj.transform.localPosition.y - foreground_top;
    		
    		/// 스케일 재계산
    		float new_scale = ori_scale_y - over;
    		
    		
    		if (new_scale < 0.0f)
    			new_scale = 0.0f;
    		
    		Vector3 v = foreground_obj.transform.localScale;
    		v.y = new_scale;
    		foreground_obj.transform.localScale = v;
    		
    		/// 재계산된 스케일을 만족하는 위치 계산
    		v = foreground_obj.transform.localPosition;
    		v.y = 0.5f - new_scale / 2.0f;
    		foreground_obj.transform.localPosition = v;
    		
    	}
    	else if (foreground_obj.transform.localPosition.y < foreground_bottom)
    	{
    		float over = foreground_bottom - foreground_obj.transform.localPosition.y;
    		
    		/// 스케일 재계산
    		float new_scale = ori_scale_y - over;
    		
    		
    		if (new_scale < 0.0f)
    			new_scale = 0.0f;
    		
    		Vector3 v = foreground_obj.transform.localScale;
    		v.y = new_scale;
    		foreground_obj.transform.localScale = v;
    		
    		/// 재계산된 스케일을 만족하는 위치 계산
    		v = foreground_obj.transform.localPosition;
    		v.y = -0.5f + new_scale / 2.0f;
    		foreground_obj.transform.localPosition = v;
    	}
    }

}
