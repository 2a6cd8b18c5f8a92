/*
 * Coroutines that load local image files with WWW and set them as panel textures. A thumbnail's
 * path is its image path with ".jpg" removed. The two single-panel loaders find the image index
 * from the number in the panel's name. A failed load leaves the panel's current texture in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Make_photos : MonoBehaviour 
{	
	public IEnumerator Load_photos(GameObject[] photo_panels, string[] img_paths)
	{
		print("Load thumnails");
		for(var i=0;i<photo_panels.Length;i++)//사진items만큼 반복
		{
			// Every ".jpg" in the path is removed, not only a trailing extension. img_paths must
			// have at least as many entries as photo_panels.
			string path="file:///"+img_paths[i].Replace(".jpg","");//썸네일을 로딩함.
			print(i+" "+path);
			
			WWW www = new WWW(path);
			print("path: "+path);
			// Each request finishes before the next panel's request starts, so thumbnails load one
			// at a time.
			yield return www;
			if (www.error == null)
			{
				photo_panels[i].GetComponent<MeshRenderer>().material.mainTexture=(Texture)www.texture;
			}
			www.Dispose();
		}
	}

	public IEnumerator Load_original(GameObject photo_panel, string[] img_path)
	{
		//9특정 파일 로딩
		print("load original");
		string photo_name=photo_panel.name;
		int Length=photo_name.Length;
		// Removing the prefab clone name leaves the number Make_photo_cube appended, e.g.
		// "Phto_cube(Clone)4" becomes "4", which gives index 4. Any other panel name leaves text
		// that ToInt32 cannot parse, and it throws.
		photo_name=photo_name.Replace("Phto_cube(Clone)","").Trim();
		
		int index=System.Convert.ToInt32(photo_name);//몇번 이미지인지 찾아냄.
		
		string path="file:///"+img_path[index];
		print("load original2 "+path);
		
		WWW wwwimg = new WWW(path );
		yield return wwwimg;
		if (wwwimg.error == null)
		{
			print("load original3");
			photo_panel.GetComponent<MeshRenderer>().material.mainTexture=(Texture)wwwimg.texture;
		}
		wwwimg.Dispose();	
	}

	//큰짤 => 클릭시 썸네일 로딩.
	public IEnumerator Load_thumbnail(GameObject photo_panel, string[] img_path)
	{		
		//9특정 파일 로딩
		print("load thumnail");
		string photo_name=photo_panel.name;
		int Length=photo_name.Length;
		photo_name=photo_name.Replace("Phto_cube(Clone)","").Trim();
		
		int index=System.Convert.ToInt32(photo_name);//몇번 이미지인지 찾아냄.
		
		// This uses the same index lookup as Load_original but loads the thumbnail path, with
		// ".jpg" removed.
		string path="file:///"+img_path[index].Replace(".jpg","");
		print("load original2 "+path);
		
		WWW wwwimg = new WWW(path );
		yield return wwwimg;
		if (wwwimg.error == null)
		{
			print("load original3");
			photo_panel.GetComponent<MeshRenderer>().material.mainTexture=(Texture)wwwimg.texture;
		}
		wwwimg.Dispose();	
	}
}
