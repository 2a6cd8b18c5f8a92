/*
 * Wraps LeanTween's one-axis moves, local or world, so a caller passes only the target, end value,
 * time and an optional ease. Each move builds its option table with JAni.LeanTweenHash.
 */
using UnityEngine;

/// <summary>
/// One-axis moves through LeanTween, linear when no ease is given.
/// </summary>
public class LeanTweenJ
{
	public static void Move_local_x(GameObject target, float x, float time, LeanTweenType type = LeanTweenType.linear)
	{
		// Local moves are measured in the parent's space; Move_x and Move_y below set world
		// coordinates.
		LeanTween.moveLocalX(target, x, time, JAni.LeanTweenHash(type));
	}

	public static void Move_local_y(GameObject target, float y, float time, LeanTweenType type = LeanTweenType.linear)
	{
		LeanTween.moveLocalY(target, y, time, JAni.LeanTweenHash(type));
	}

	public static void Move_x(GameObject target, float x, float time, LeanTweenType type = LeanTweenType.linear)
	{
		LeanTween.moveX(target, x, time, JAni.LeanTweenHash(type));
	}

	public static void Move_y(GameObject target, float y, float time, LeanTweenType type = LeanTweenType.linear)
	{
		LeanTween.moveY(target, y, time, JAni.LeanTweenHash(type));
	}
}
