using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class JUpload : MonoBehaviour
{
	public enum Type
	{
		FileNameWithExtension, //only file name w/t full url is given
		FileFullPath //full path (e.g. /Path/a/b/file.png)
	};
	
	
	
	
	public string url_forImgUpload;
	public string path_forUnityEditor;
	public string path_forAndroidLocal;
	
	public string img_url;
	
	public static JUpload instance;
	
	// output
	[HideInInspector]
	public bool has_upload_success;
	
	void Awake ()
	{
		instance = this;

	}
	
	// Use this for initialization
	void Start ()
	{
		path_forUnityEditor = Application.persistentDataPath;
	}
	
	public IEnumerator IEnum_uploadImgAndThumb(string fileNameWithExtension, string id, Type type)
	{
		
		//세팅
		switch(type)
		{
		case Type.FileNameWithExtension:
			img_url = "file:///" + path_forAndroidLocal + "/" + fileNameWithExtension;
			break;			
		case Type.FileFullPath:
			img_url = "file:///" + fileNameWithExtension;
			break;			
		}
			
		// Whether the file exists is only logged; loading goes ahead either way.
		FileInfo fileInfo = new FileInfo(img_url.Replace("file:///",string.Empty));
		JDebug.Log(this, "업로드할 이미지의 URL : " + img_url);
		JDebug.Log(this, "업로드할 이미지썸네일의 URL : " + img_url.Replace(".jpg", string.Empty));
		
		
		if(fileInfo.Exists)
		{
			JDebug.Log(this, "업로드할 파일이 존재합니다.");
		}
		
		else
		{
			JDebug.Log(this, "업로드할 파일이 존재하지 않습니다.");			
		}
			
		
		
		//이미지 WWW 생성 후 요청 수행
		WWW www = new WWW(img_url);
		yield return www;

		byte[] img = www.bytes;
		www.Dispose();
		// The thumbnail path is the image path with ".jpg" removed, matching what JSave writes.
		www = new WWW(img_url.Replace(".jpg",string.Empty));
		yield return www;
		byte[] img_thumb = www.bytes;
		www.Dispose();
		
		//이미지 타임라인 그어 보내기
		string filename = make_timeStamp();	
		
		
		
		//WWWForm 생성
		WWWForm form = new WWWForm();
		// The image goes up under a hex time-stamp name, and the thumbnail under the fixed name
		// "t".
		form.AddField("user_id", id);
		form.AddBinaryData("user_image", img, filename);
		form.AddBinaryData("user_image_thumb", img_thumb, "t");
		
		//요청 발생
		www = new WWW(url_forImgUpload, form);
		yield return www;
		
		// Success means only no transport error; the reply body is not checked.
		has_upload_success = www.error == null;
		www.Dispose();

		if(has_upload_success)
			JDebug.Log(this, "이미지, 썸네일 업로드 완료");

	}
	

	
	string make_timeStamp()
	{
		long l = DateTime.Now.ToFileTime();

		return long_to_Hexstr(l);
	}
	
	/// <summary>
	/// Each byte becomes hex without zero padding, so bytes 0x05 and 0xA0 give "5A0" and the length
	/// can vary. Byte order follows BitConverter's machine order.
	/// </summary>
	string long_to_Hexstr(long nor)
	{
		string result;
	
		byte[] b = BitConverter.GetBytes(nor);
		
		result = string.Empty;
		for(int i=0; i<b.Length; i++)
		{
			result += b[i].ToString("X1");
		}
		
		return result;
	}
	
	
}
