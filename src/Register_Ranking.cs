/*
 * Uploads an image and its thumbnail (same path with ".jpg" removed) as a multipart form with the
 * user id to global_db.upload_img_php. A progress animation shows while this runs, if one is
 * assigned. A request that completes without a transport error adds global_db.ranking_point to the
 * "my_star" value in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Register_Ranking : MonoBehaviour {


/////////////////////////////////////////////////////////// 서버로 올리기 ///////////////////////////////////////////////////

	public GameObject progress_Ani;


	public IEnumerator Register(string img_path,string id)
	{

		if(progress_Ani != null)
		{
			progress_Ani.SetActiveRecursively(true);
			progress_Ani.GetComponent<progressAni_Manager>().playAni();
		}

		string path ="file:///"+img_path;
		
		// The uploaded image's file name is the current file time written as hex by
		// long_to_Hexstr.
		string file_stamp = make_timeStamp();

		print("melvara heres1");
		WWW www = new WWW(path );

		yield return www;

		print("melvara heres2");
		byte[] img = www.bytes;
		string filename =file_stamp;
		// The thumbnail is read from the same path with ".jpg" removed and is sent under the fixed
		// file name "t".
		www = new WWW(path.Replace(".jpg",""));
		yield return www;

		print("melvara heres3");
		byte[] img_th = www.bytes;



		WWWForm  form = new WWWForm();
		form.AddField("user_id",id);
		form.AddBinaryData("user_image", img, filename);
		form.AddBinaryData("user_image_thumb", img_th, "t");

		www = new WWW(global_db.upload_img_php, form);
		yield return www;

		print("melvara heres4");
		print(www.text);
		print("melvara: "+id);
		// Only a transport error counts as failure; the response text is printed but not parsed.
		bool is_uploaded = www.error == null;
		www.Dispose();

		if(progress_Ani != null)
		{
			progress_Ani.SetActiveRecursively(false);
			progress_Ani.GetComponent<progressAni_Manager>().stopAni();
		}
	
		if(is_uploaded)
			Show_result_popup();
	}


	string make_timeStamp()
	{
		long time =System.DateTime.Now.ToFileTime();
		
		return long_to_Hexstr(time);
	}

	string long_to_Hexstr(long nor)
	{
		// GetBytes follows the machine's byte order, and "X1" writes each byte without zero
		// padding, so 0x0A gives "A" while 0xAB gives "AB". The result therefore varies in length.
		byte[] longByte = System.BitConverter.GetBytes(nor); 
		
		string time_hx="";
		
		for(var i=0;i<longByte.Length;i++)
		{
			time_hx+=longByte[i].ToString("X1");//X : Hexadecimal E:Scientific Notatation
		}
		
		return time_hx;
	}





	void Show_result_popup()
	{
		int my_star=PlayerPrefs.GetInt("my_star");
		// This adds the ranking reward once the request has gone through, whatever the server answered.
		PlayerPrefs.SetInt("my_star",my_star+global_db.ranking_point);
	}

/////////////////////////////////////////////////////////// 서버로 올리기 ///////////////////////////////////////////////////

}
