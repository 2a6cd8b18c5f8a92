/*
 * Creates one panel per image file under "3_Photos", three per row. It also records in
 * Scroll_manager how far the rows need to scroll. The panel at index i matches img_files[i], and
 * that index is also written into the panel's name.
 */
using UnityEngine;

public class Make_photo_cube
{
	public GameObject[] photo_panels;

	public void start(string[] img_files, GameObject cube_prefab)
	{
		photo_panels=new GameObject[img_files.Length];//photo_panel 갯수는 이미지 파일 갯수와 같다.
		
		GameObject Scroll_manager= GameObject.Find("Scrollmanager");
		GameObject ScrollBar=GameObject.Find("ScrollBar");
		
		// bottom_y is reset to top_y first, so with no files or no more than three rows the scroll
		// range stays empty.
		Scroll_manager.GetComponent<Scroll_manager>().bottom_y=Scroll_manager.GetComponent<Scroll_manager>().top_y;
		
		int img_count=img_files.Length;
		int make_count=0;
		
		if(img_count==0)//파일 갯수가 0이면 만들 필요 없음.
		{
			return;
		}
		// The loop limits are only sentinels: setting both counters to 999999 ends the inner and
		// outer loops once every file has a panel. With 7 files, rows 0 and 1 hold three panels
		// each, row 2 holds one, and then the loops exit.
		for(var line_i=0;line_i<99999;line_i++)
		{
			for(var hang=0;hang<3;hang++)
			{
				if(make_count>=img_count)
				{
					line_i=hang=999999;
				}
				else
				{
					GameObject photo_panel=Object.Instantiate(cube_prefab) as GameObject;
					photo_panel.transform.parent=GameObject.Find("3_Photos").transform;
					
					photo_panel.GetComponent<MeshRenderer>().material=new Material(Shader.Find("Unlit/Transparent Colored"));
					// The appended make_count is the number that Make_photos later parses back out
					// of the clone's name to find its image path.
					photo_panel.name+=make_count.ToString();
					
					photo_panels[make_count]=photo_panel;					
					
					Vector3 temp=Vector3.one;
					// Columns step 4.8 to the right from x = -0.3, giving -0.3, 4.5 and 9.3. Rows
					// step 6.4 down from y = 7, so row 3 sits at y = -12.2.
					temp.x=-0.3f+4.8f*hang;
					temp.y=7-6.4f*line_i;

					temp.z=-9.79f;
					
					photo_panel.transform.localPosition=temp;

					if(line_i>2)//3줄 이상부터는 스크롤 가능하도록
					{
						// Only rows from index 3 onward extend the scroll, and each later row
						// overwrites the value. With five rows, the last row (line_i = 4) gives
						// bottom_y = 9.2 + 6.9 = 16.1.
						float pos_y=9.2f+(line_i-3)*6.9f;//(line_i-3 다른 근거는 없음. 실험해본결과 이걸로 고정시키는게 가장 위아래 빈여백이 없는 스크롤이 됨.
						
						Scroll_manager.GetComponent<Scroll_manager>().bottom_y=pos_y;
					}					
					
					make_count++;
				}
			}			
		}
	}
	//-----------------------------------//
	private void Adjust_scrollBar(GameObject ScrollBar,GameObject Foreground,int line_i)
	{
		if(line_i<3)
		{
			Foreground.transform.localScale=new Vector3(1,0.9f,1);
			ScrollBar.GetComponent<Scrollbar_manager>().foreground_top=0.01f;
			ScrollBar.GetComponent<Scrollbar_manager>().foreground_bottom=-0.01f;
		}
		else //스크롤이 가능하도록 조절
		{
			// The scrollbar thumb shrinks by 0.05 per row from 0.7. For example, line_i = 5 gives
			// 0.45, and the top and bottom limits become ±0.275. Negative results (line_i above
			// 14) are replaced by 0.1.
			float new_scale=0.7f-line_i*0.05f;
			if(new_scale<0) new_scale=0.1f;
			
			Foreground.transform.localScale=new Vector3(1,new_scale,1);
			
			ScrollBar.GetComponent<Scrollbar_manager>().foreground_top=(1-new_scale)/2;
			ScrollBar.GetComponent<Scrollbar_manager>().foreground_bottom=-(1-new_scale)/2;
		}	
	}
}
