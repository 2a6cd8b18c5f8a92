/*
 * Holds one piece of text in five languages and returns the one matching the user's language
 * setting.
 */
using UnityEngine;

public class JLangObj : MonoBehaviour {

	public string  kor;
	public string  chi;
	public string  jap;
	public string  eng;
	public string  spa;

    private User user;
    /// <summary>
    /// Looks up "0_user" on every call. Korean returns kor as is. Chinese and Japanese fall back to
    /// eng when their text is empty. Every other language returns eng, so spa is never returned.
    /// </summary>
    public string GetString()
    {
        user = GameObject.Find("0_user").GetComponent<User>();
        switch (user.language)
        {
            case User.Language.Korean:
                return kor;
            case User.Language.Chinese:
                if (chi != string.Empty)
                {
                    return chi;
                }
                else
                {
                    return eng;
                }
            case User.Language.Japanese:
                if (jap != string.Empty)
                {
                    return jap;
                }
                else
                {
                    return eng;
                }
            default: return eng;
        }
    }
}
