/*
 * Caches remote user images on disk under target_folder and shows them on an NGUI UITexture.
 * LoadSave_Img starts a coroutine that builds a file name from id and img_id, with a "t_" prefix
 * for thumbnails. That coroutine reads the local copy through a file URL when it exists, or
 * otherwise requests it from the server's thumb or image path. It then applies the texture through
 * a new material and writes freshly downloaded bytes back into the folder. Check_storage empties
 * the folder once its reported size passes a megabyte limit, and the static instance points at the
 * most recently awakened component.
 */
using UnityEngine;
using System.Collections;

public class JCache : MonoBehaviour 
{
	////////////////////////////////////////////
	//
	//	img_id	: for thumbnail, (+t_))
	//
	////////////////////////////////////////////

	public static JCache instance;

	/// <summary>
	/// Folder path used both for disk reads and writes and inside the file URL, so it must be an
	/// absolute or resolvable path.
	/// </summary>
	public string target_folder;
	
	bool is_stop = false;

	/// <summary>
	/// Holds the texture of the last finished load, read before the request is disposed.
	/// </summary>
	public Texture2D texture2d;

	//-----------------------------------------

	void Awake()
	{
		instance = this;
	}
	//-----------------------------------------

	public void Check_storage( int standardMB )
	{
		// The folder is created first so the size check has something to scan; if
		// CheckMB_All_fileSize returns, say, 62 with standardMB 50, Delete_all_files is called on
		// it.
		FileManager fm = new FileManager();
		
		fm.make_new_folder(target_folder);
		
		int total = fm.CheckMB_All_fileSize(target_folder);
		
		if(total>standardMB)
		{
			fm.Delete_all_files(target_folder);
		}
	}
	//-----------------------------------------
	
	public void LoadSave_Img( UITexture texture,string id,string img_id, bool is_thumb )
	{
		// if it is not thumb, stop other all coroutines. it means other image display
		if(is_thumb==false)
			StopAllCoroutines();
		StartCoroutine( IEnum_LoadSave_Img(texture,id,img_id,is_thumb) );
	}

	/// <summary>
	/// Runs on this component, so a later non-thumbnail call to LoadSave_Img stops it, even
	/// mid-download.
	/// </summary>
	public IEnumerator IEnum_LoadSave_Img( UITexture texture,string id,string img_id, bool is_thumb )
	{
		FileManager fm = new FileManager();
		fm.make_new_folder(target_folder);
		fm.ScanFolder(target_folder);
		
		string fileName = string.Empty;
		// For example, id "a" and img_id "7" give "t_a_7.jpg" for a thumbnail and "a_7.jpg" for a
		// full image; the .jpg name is what the server URL uses.
		if(is_thumb)
			fileName = "t_"+id+"_"+img_id+".jpg";
		else
			fileName = id+"_"+img_id+".jpg";
			
		
		//load
		bool has_downloaded = false;
		// Files are stored on disk without the .jpg extension, so every local check, read and
		// write uses the stripped name, for example t_a_7.
		bool is_in_folder = Is_in_target_folder( fileName.Replace(".jpg",string.Empty) );
		WWW www = null;
		// The local copy is used only when the name resolves inside target_folder and
		// check_Is_exist finds it there; every other case goes to the server.
		if(is_in_folder && fm.check_Is_exist( fileName.Replace(".jpg",string.Empty), target_folder ))
		{
			// we have it!
			print("we have it "+ target_folder +"/" + fileName.Replace(".jpg",string.Empty) );
			www = new WWW("file:///" + target_folder +"/" + fileName.Replace(".jpg",string.Empty) );
		}
		else
		{
			// dont have it
			print("wo dont have it");
			
			yield return null;
			string url = string.Empty;
			if(is_thumb)
				url = "http://ranking-service.example/mm/user_image/thumb/" + fileName;
			else
				url = "http://ranking-service.example/mm/user_image/image/" + fileName;
			www = new WWW(url);
			// Marks that the bytes came from the network, so only these are written back to the
			// cache.
			has_downloaded = true;

			yield return null;
		}
		
		 
		// Waits for either the file or the web request to finish before its texture is read.
		yield return www;
		Shader shader = Shader.Find ("Unlit/Transparent Colored");
		Material mr = new Material(shader);
		mr.mainTexture = www.texture;
		texture.material = mr;
		
		// Only names that resolve inside target_folder are written; a name escaping the folder, or a
		// download that failed, is shown but never cached.
		if(has_downloaded && is_in_folder && www.error == null)
			System.IO.File.WriteAllBytes( target_folder +"/"+ fileName.Replace(".jpg",string.Empty) , www.bytes);

		// The texture is kept before Dispose, after which the request's data should not be read.
		texture2d = www.texture;
		www.Dispose();

		
		
		// Full images only: after one frame, if the ranking scene manager is in Face_mode, the
		// UITexture's parent is switched off and on again.
		if(is_thumb==false)
		{
			yield return null;
			GameObject manager = GameObject.Find("1_SceneManager_Ranking");
			if(manager.GetComponent<SceneManager_Ranking>().state == SceneManager_Ranking.STATE.Face_mode )
			{
				texture.transform.parent.gameObject.SetActiveRecursively(false);
				texture.transform.parent.gameObject.SetActiveRecursively(true);
			}
			
		}
		
		yield return null;
	}

	/// <summary>
	/// Resolves both the folder and folder/name to full paths and accepts only a result that starts
	/// with the folder path plus a trailing separator and is longer than it. With folder cache,
	/// "../x" lands outside and a sibling cache2 fails the separator test. An empty name resolves
	/// to the folder itself and fails the length test. Paths the framework rejects with
	/// ArgumentException also count as outside.
	/// </summary>
	bool Is_in_target_folder( string name )
	{
		try
		{
			string baseFull = System.IO.Path.GetFullPath( target_folder + "/" );
			if(!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
				baseFull += System.IO.Path.DirectorySeparatorChar;
			string full = System.IO.Path.GetFullPath( target_folder + "/" + name );
			return full.StartsWith(baseFull, System.StringComparison.Ordinal) && full.Length > baseFull.Length;
		}
		catch(System.ArgumentException)
		{
			return false;
		}
	}


}
