using UnityEngine;

/// <summary>
/// Nation picker: each flag button sends OnClick_flag with itself, named after its nation. The
/// choice goes to the user, then selected_evenFunc is sent to selected_eventTarget.
/// </summary>
public class JFlag : MonoBehaviour
{
	public static JFlag instance;

	public GameObject panel_flags;

	[HideInInspector]
	public GameObject selected_eventTarget;
	[HideInInspector]
	public string selected_evenFunc;

	void Awake()
	{
		instance = this;
	}

	public void Show()
	{
		panel_flags.SetActiveRecursively(true);
	}

	void OnClick_flag(GameObject flag)
	{
		User user = GameObject.Find("0_user").GetComponent<User>();
		for (int i = 0; i < user.jNationAll.allNations.Length; i++)
		{
			if (user.jNationAll.allNations[i].name == flag.name)
				user.jNation = user.jNationAll.allNations[i];
		}
		user.SaveUserInfo();

		panel_flags.SetActiveRecursively(false);
		selected_eventTarget.SendMessage(selected_evenFunc);
	}
}
