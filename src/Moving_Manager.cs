/*
 * Handles scene navigation. Each ToX method except ToTile first stores the current scene name
 * under the PlayerPrefs key "before". Goto_scene then unloads unused assets and loads the target
 * scene by name. ToTile loads the title scene without storing anything.
 */
using UnityEngine;

public class Moving_Manager : MonoBehaviour
{
	
	private void ToMenu ()
	{
		PlayerPrefs.SetString("before", Application.loadedLevelName);
		Goto_scene("1_Title");
	}
	private void ToGallery ()
	{
		PlayerPrefs.SetString("before", Application.loadedLevelName);
		Goto_scene("3_Gallery");
	}
	
	private void ToRank ()
	{
		PlayerPrefs.SetString("before", Application.loadedLevelName);
		Goto_scene("4_Rank");
		
	}
	
	private void ToPic ()
	{
		PlayerPrefs.SetString("before", Application.loadedLevelName);
		Goto_scene("2_Pic");
	}
	
	private void ToTile ()
	{
		Goto_scene("1_Title");
	}
	
	private void Goto_scene (string scene_name)
	{
		
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(scene_name);
	}
	
}
