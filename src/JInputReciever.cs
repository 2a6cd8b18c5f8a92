using UnityEngine;

/// <summary>
/// Sits on a list item's collider; JList3d calls it when the item is tapped.
/// </summary>
public class JInputReciever : MonoBehaviour
{
	public void RunMethodOnClick()
	{
		gameObject.SendMessage("OnClick_this");
	}
}
