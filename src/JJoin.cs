/*
 * Validates sign-up input, then posts the id, a SHA-256 hash of the password and the chosen
 * nation's code to url, and stores the outcome in mode. Callers fill id, pw1, pw2 and jNation,
 * call Join, then watch is_busy and mode; Refresh clears everything back to Wait.
 */
using UnityEngine;
using System.Collections;

public class JJoin : MonoBehaviour 
{
	public enum MODE 
	{
		Wait,
		
		Error_blank,
		Error_noNation,
		
		Error_idNo,
		Error_pwNo,
		Error_pw_different,
		
		Error_netwrok,
		Exist_ID,
		
		JOIN_fail,
		JOIN_success
	};
	
	public static JJoin instance;
	
	public MODE mode;
	public bool is_busy;
	
	public string url;
	
	
	public string 	id;
	public string 	pw1;
	public string 	pw2;
	public JNation 	jNation;
	
	public int 		id_minLength;
	public int 		pw_minLength;

	void Awake ()
	{
		instance = this;
		

		
	}
	
	void Start()
	{
		mode = MODE.Wait;
	}
	
	
	public void Join()
	{
		StartCoroutine(IEnum_Join());
	}
	
	public void Refresh()
	{
		id = pw1 = pw2 = string.Empty;
		jNation = null;
		mode = MODE.Wait;
	}
	
	IEnumerator IEnum_Join()
	{
	

		is_busy = true;
		
		// Check_db sets mode itself on failure, so no request is sent and the coroutine falls
		// through to clear is_busy.
		if(Check_db())
		{
			WWWForm form = new WWWForm();
			form.AddField("id", id);
			// Only pw1 is hashed and sent; pw2 serves only the match check in Check_db.
			form.AddField("pw", new make_Cryptography().getHashSha256(pw1));
			form.AddField("nation_code", jNation.NationCode);
			
			WWW www = new WWW(url, form);
			yield return www;
			
			print (www.text);
			
			
			if(www.error != null)
			{
				mode = MODE.Error_netwrok;
			}
			
			else
			{
				// The substring test runs before the exact "success" match, and any other body,
				// empty included, ends as JOIN_fail.
				if(www.text.IndexOf("id exist") != -1)
				{
					mode = MODE.Exist_ID;
				}
				
				else if (www.text == "success")
				{
					mode = MODE.JOIN_success;
				}
				
				else
				{
					mode = MODE.JOIN_fail;	
				}
			}
			
			www.Dispose();
		}
		// One frame passes before is_busy clears, even when validation failed.
		yield return null;
		is_busy = false;
	}
	
	
	
	
	/// <summary>
	/// Rules run in a fixed order and the first failure wins: with id "ab", id_minLength 4 and pw1
	/// differing from pw2, mode becomes Error_idNo. A length equal to the minimum passes.
	/// </summary>
	bool Check_db()
	{
		if(id == string.Empty || pw1 == string.Empty || pw2 == string.Empty)
		{
			mode = MODE.Error_blank;
			return false;
		}
		
		else if(jNation == null)
		{
			mode = MODE.Error_noNation;
			return false;
		}
		
		else if(id.Length < id_minLength)
		{
			mode = MODE.Error_idNo;
			return false;
		}
		
		else if(pw1.Length < pw_minLength)
		{
			mode = MODE.Error_pwNo;
			return false;
		}	
		
		else if(pw1 != pw2)
		{
			
			mode = MODE.Error_pw_different;
			return false;
		}
		return true;
	}
}
