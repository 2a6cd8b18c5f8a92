/*
 * Posts the id and a SHA-256 hash of the password to url and turns the reply text into mode. Login
 * stores the credentials and starts the request; callers watch is_busy and mode, and Refresh
 * resets them.
 */
using UnityEngine;
using System.Collections;

public class JLogin : MonoBehaviour 
{
	public enum MODE 
	{
		Wait,
		Error_blank,
		Error_network,
		
		Error_noId,
		Error_wrongPw,
		
		Login_success,
		Login_fail
	};
	
	public static JLogin instance;
	
	public MODE mode;
	public bool is_busy;
	
	public string 	url;
	public string 	id;
	public string 	pw;
	
	
	void Awake ()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		mode = MODE.Wait;
	}
	
	public void Login(string userId, string pw)
	{	
		id = userId;
		this.pw = pw;
		
		
		StartCoroutine(IEnum_Login());
	}
	
	public void Refresh()
	{
		id = pw = string.Empty;
		mode = MODE.Wait;
	}
	IEnumerator IEnum_Login()
	{
	

		is_busy = true;
		
		if(Check_db())
		{
			WWWForm form = new WWWForm();
			form.AddField("id", id);
			form.AddField("pw", new make_Cryptography().getHashSha256(this.pw));
			
			WWW www = new WWW(url, form);
			yield return www;
			
			
			if(www.error != null)
			{
				mode = MODE.Error_network;
			}
			
			else
			{
				// Replies must match exactly; any other text, empty included, gives Login_fail.
				if (www.text == "success")
				{
					mode = MODE.Login_success;
				}
				
				else if(www.text == "no id")
				{
					mode = MODE.Error_noId;
				}
				
				else if(www.text == "wrong pw")
				{
					mode = MODE.Error_wrongPw;
				}
				
				else
				{
					mode = MODE.Login_fail;	
				}
			}
			print (www.text);
			www.Dispose();
		}		
		
		// With no extra frame here, a failed Check_db sets and clears is_busy within the same
		// frame.
		is_busy = false;
	}
	
	
	/// <summary>
	/// Only blank fields are rejected; there are no length rules here, unlike sign-up.
	/// </summary>
	bool Check_db()
	{

		if(id == string.Empty || pw == string.Empty)
		{
			mode = MODE.Error_blank;
			return false;
		}
		
		
		return true;
	}
}
