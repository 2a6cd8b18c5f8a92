/*
 * Captures the main camera's view as a horizontal band set by two screen-height ratios, encodes it
 * to JPEG and writes it under path_root, which Start sets to the Android local path. The thumb
 * variant reduces the capture, writes it into a subfolder and records the written path in fullUrl.
 * The full variant writes at jpg_quality and can also write a reduced copy beside it, named
 * without ".jpg". Every write first passes MakeNewFolder, and textures are destroyed after use.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;


public class JSave : MonoBehaviour
{

	public string folder_child_forTempThumb;
	public string fileName_prefix;
	public string fullUrl;
	public float screenShot_startY_ratio;
	public float screenShot_endY_ratio;
	
	public int jpg_quality;
	

	public string path_forUnityEditor;
	public string path_forAndroidLocal;
	public string path_root;
	
	public static JSave instance;

	
	void Awake ()
	{
		instance = this;
		
		

	}
	
	// Use this for initialization
	void Start ()
	{	
		path_root = path_forAndroidLocal;
	}

		
	public IEnumerator IEnum_saveScreenShot_thumb()
	{
		long fileTime = DateTime.Now.ToFileTime();
		// File-time ticks make the file name, with no extension.
		string file_name = fileName_prefix + "_" + fileTime.ToString();
		
		
		yield return StartCoroutine(IEnum_saveScreenShot_thumb(file_name));
	}
	
	public IEnumerator IEnum_saveScreenShot_thumb(string fileName_full)
	{
		Img_reducing ir = new Img_reducing();
		Texture2D screenShotTexture = CaptureScreen();
		Texture2D texture2d_thumb = ir.Reducing(screenShotTexture);
		Destroy(screenShotTexture);
		
		
		if(MakeNewFolder(path_root + "/" + folder_child_forTempThumb))
		{
			
			// Thumbnails always use quality 70, and full captures use jpg_quality.
			JPGEncoder encoder = new JPGEncoder(texture2d_thumb,70);
			while(encoder.isDone == false)
		    		yield return null;
			fullUrl = path_root + "/" + folder_child_forTempThumb + "/" + fileName_full;
			
			File.WriteAllBytes(fullUrl, encoder.GetBytes());
			JDebug.Log(this,"썸네일 생성 - " + fullUrl);
		}
		// The reduced texture is destroyed even when the folder could not be made.
		Destroy(texture2d_thumb);
		
		
		
	}
	
	
	public IEnumerator IEnum_saveScreenShot(string fileName_full, bool makeThumbInSameFolder)
	{
		
		if(MakeNewFolder(path_root))
		{
			Texture2D screenShotTexture = CaptureScreen();
			
			JPGEncoder encoder_forScreenShotTexture = new JPGEncoder(screenShotTexture,jpg_quality);
			while(!encoder_forScreenShotTexture.isDone) //인코딩될때까지 기다린 후 다음 줄에 써진 코드 진행
				yield return null;
			File.WriteAllBytes(path_root + "/" + fileName_full, encoder_forScreenShotTexture.GetBytes());

			//Thumb file 만들기 - jpg확장자 없는
			if(makeThumbInSameFolder)
			{
			Img_reducing ir = new Img_reducing();
			Texture2D screenShotTexture_thumb = ir.Reducing(screenShotTexture);
			JPGEncoder encoder_forScreenShotTexture_thumb = new JPGEncoder(screenShotTexture_thumb, 70);
			
			while(!encoder_forScreenShotTexture_thumb.isDone) //인코딩될때까지 기다린 후 다음 줄에 써진 코드 진행
				yield return null;
			
			// The thumbnail name is the full name with ".jpg" removed, so "a.jpg" becomes "a";
			// JUpload reads thumbnails by the same rule.
			File.WriteAllBytes(path_root + "/" + fileName_full.Replace(".jpg",string.Empty), encoder_forScreenShotTexture_thumb.GetBytes());
			Destroy(screenShotTexture_thumb);
			}
			Destroy(screenShotTexture);
		}
	}
	
	
	
	public Texture2D CaptureScreen()
	{
		// With a screen height of 1920 and ratios 0.1 and 0.9, startY is 192, endY is 1728 and the
		// band is 1536 pixels tall.
		int startY = (int)(Screen.height * screenShot_startY_ratio);
		int endY = (int)(Screen.height * screenShot_endY_ratio);
		int height = endY - startY;
		
		Texture2D tempTexture = new Texture2D(Screen.width, height, TextureFormat.RGB24, false);
		RenderTexture screenRenderTexture = new RenderTexture(Screen.width, Screen.height, 24);
		
		// The camera renders full-screen into an offscreen texture, from which the band is read.
		// Both targets are then cleared, or the camera would keep rendering offscreen.
		Camera.main.targetTexture = screenRenderTexture;		
		Camera.main.Render();		
		RenderTexture.active = screenRenderTexture;
		tempTexture.ReadPixels(new Rect(0, startY, Screen.width, height), 0, 0);
		
		Camera.main.targetTexture = null;				
		RenderTexture.active = null;
		Destroy(screenRenderTexture);

		return tempTexture;
		
	}
	
	
	
	/// <summary>
	/// Returns true when the folder exists or was created; a creation exception is logged and gives
	/// false.
	/// </summary>
	public bool MakeNewFolder(string folder_name)
	{
		DirectoryInfo folder = new DirectoryInfo(folder_name); //폴더 경로 생성
		
		if(folder.Exists)
		{
			return true;
		}
		
		else
		{
			try
			{
				folder.Create();
				JDebug.Log(this, folder_name + " 폴더가 생성되었습니다.");
				return true;
			}
			
			catch(Exception e)
			{
				JDebug.Log(this, folder_name + " 폴더가 생성되지 못했습니다. (에러코드 : " + e + ")");
				return false;
			}	
		}
	}
	
	
	
	
}
