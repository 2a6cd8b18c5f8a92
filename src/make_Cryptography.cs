/*
 * Returns the SHA-256 of the text's UTF-8 bytes as lowercase hex, two digits per byte, so the
 * result is always 64 characters.
 */
using UnityEngine;
using System.Text;
using System;
using System.Security.Cryptography;

public class make_Cryptography {

	public string getHashSha256(string text)
	{
	    byte[] bytes = Encoding.UTF8.GetBytes(text);
	    SHA256Managed hashstring = new SHA256Managed();
	    byte[] hash = hashstring.ComputeHash(bytes);
	    string hashString = string.Empty;
	    foreach (byte x in hash)
	    {
	        hashString += String.Format("{0:x2}", x);
	    }
	    return hashString;
	}
	
}
