using UnityEngine;

/// <summary>
/// One-axis moves through LeanTween; the other axes keep the values they had when the move starts.
/// </summary>
public class LeanTweenJ
{
	public static void Move_local_x(GameObject target, float x, float time, LeanTweenType type = LeanTweenType.linear)
	{
		Vector3 pos = target.transform.localPosition;
		LeanTween.moveLocal(target, new Vector3(x, pos.y, pos.z), time, JAni.LeanTweanHash(type));
	}

	public static void Move_local_y(GameObject target, float y, float time, LeanTweenType type = LeanTweenType.linear)
	{
		Vector3 pos = target.transform.localPosition;
		LeanTween.moveLocal(target, new Vector3(pos.x, y, pos.z), time, JAni.LeanTweanHash(type));
	}

	public static void Move_x(GameObject target, float x, float time, LeanTweenType type = LeanTweenType.linear)
	{
		Vector3 pos = target.transform.position;
		LeanTween.move(target, new Vector3(x, pos.y, pos.z), time, JAni.LeanTweanHash(type));
	}

	public static void Move_y(GameObject target, float y, float time, LeanTweenType type = LeanTweenType.linear)
	{
		Vector3 pos = target.transform.position;
		LeanTween.move(target, new Vector3(pos.x, y, pos.z), time, JAni.LeanTweanHash(type));
	}
}
