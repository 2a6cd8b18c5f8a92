/*
 * Checks a sign-up form made of three UIInput fields: an ID and a password typed twice.
 * memberInfo_check runs its checks in a fixed order and returns one message, which is empty when
 * every check passes. str_check and char_check accept only ASCII letters and digits. As a side
 * effect, fields holding rejected text are cleared.
 */
using UnityEngine;

public class MemberInfo_Checker {
	
	public	MemberInfo_Checker() {
		
	}
	
	/// <summary>
	/// Checks run in the order pw1, pw2, match, ID, and each failure overwrites return_msg, so the
	/// last failing check decides the message. Example with limit_num 4: pw1 and pw2 "abc" with ID
	/// "me!" return the letters-and-numbers message from the ID check. A length equal to limit_num
	/// fails.
	/// </summary>
	public	string	memberInfo_check(UIInput id, UIInput pw1, UIInput pw2, int limit_num) {
		
		string		return_msg = string.Empty;
		
		// blank
		if (id.text == string.Empty || pw1.text == string.Empty || pw2.text == string.Empty)
		{
			return_msg = "Please fill in the blanks.";
			return return_msg;
		}
		
		// alphabat & limit
		if (!str_check(pw1.text))
		{
			pw1.text = string.Empty;
			
			return_msg = "Make sure to use only English and numbers.";
		}
		else if (pw1.text.Length <= limit_num) {
			return_msg = "Password Should be more than " + limit_num.ToString() + " characters.";
		}
		
		if (!str_check(pw2.text))
		{
			pw2.text = string.Empty;
			
			return_msg = "Make sure to use only English and numbers.";
		}
		else if (pw2.text.Length <= limit_num) {
			return_msg = "Password Should be more than " + limit_num.ToString() + " characters.";
		}
		
		// check pw match
		if (pw1.text != pw2.text)
		{
			// Both password fields are emptied here, but the ID check below can still replace this
			// message.
			pw1.text = pw2.text = string.Empty;
			
			return_msg = "Passwords do not match.";
		}

		if (!str_check(id.text))
		{
			id.text = string.Empty;
			
			return_msg = "Make sure to use only English and numbers.";
		}
		else if (id.text.Length <= limit_num) {
			return_msg = "ID Should be more than " + limit_num.ToString() + " characters.";
		}
		
		return return_msg;
	}
	
	/// <summary>
	/// An empty string returns true because the loop never runs; blanks are rejected earlier.
	/// </summary>
	private	bool	str_check(string str) {
		for (int i = 0; i < str.Length; i++)
		{
			string check_char = str.Substring(i, 1);
			if (!char_check (check_char))
				return false;
		}
		return true;
	}
	
	private	bool	char_check(string ch) {
		// Lowercasing first lets one list of lowercase letters also accept uppercase input.
		ch = ch.ToLower();
		
		if (ch == "a" || ch == "b" || ch == "c" || ch == "d" || ch == "e" || ch == "f" || ch == "g" ||
			ch == "h" || ch == "i" || ch == "j" || ch == "k" || ch == "l" || ch == "m" || ch == "n" || 
			ch == "o" || ch == "p" || ch == "q" || ch == "r" || ch == "s" || ch == "t" || ch == "u" || 
			ch == "v" || ch == "w" || ch == "x" || ch == "y" || ch == "z" || 
			ch == "0" || ch == "1" || ch == "2" || ch == "3" || ch == "4" || ch == "5" || ch == "6" || ch ==
			"7" || ch == "8" || ch == "9")
			return true;
		else
			return false;
	}
}
