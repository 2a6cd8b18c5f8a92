/*
 * Loads one ranking image, either a thumbnail or a full picture, into a new material and then
 * destroys its own game object. Download_thumb and Download_Img both read the storage root from
 * the rank scene manager and start the same coroutine. They differ only in which target gets the
 * texture. The coroutine reads a cached copy through a file URL when one exists. Otherwise it
 * fetches the image from the rank server and writes the bytes into the cache when the request
 * succeeded. Dont_Show lets another component stop a pending full image from replacing the face
 * texture.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class DownImg_Manager : MonoBehaviour {
	/// <summary>
	/// Set only on the network path, to the cache file about to be written. It stays empty when the
	/// image came from the cache.
	/// </summary>
	public string		accessing_file ;
	
	private WWW 		www ;
	/// <summary>
	/// Once true, a full-image result is neither applied nor allowed to stop the progress
	/// animation. Thumbnails are still applied.
	/// </summary>
	private bool 		dont_show;
	// Use this for initialization
	void Start() {
		accessing_file = string.Empty;
		dont_show = false;
	}
	
	public void Destroy_me(){
		www.Dispose();
		Destroy(  this.gameObject );
	}
	
	public void Dont_Show(){ dont_show = true; }

	public void Download_thumb( string ids, string img_ids, bool is_thumb,  GameObject now_list )
	{
		GameObject sm = GameObject.Find("1_SceneManager_Rank");
		string upper_folder = sm.GetComponent<SceneManager_Rank>().upper_folder;
 		StartCoroutine( Draw_Image_thumb(ids, img_ids,is_thumb, now_list, null, upper_folder ) );	
	}
	
	public void Download_Img( string ids, string img_ids, bool is_thumb, GameObject now_face )
	{
		GameObject sm = GameObject.Find("1_SceneManager_Rank");
		string upper_folder = sm.GetComponent<SceneManager_Rank>().upper_folder;
		StartCoroutine( Draw_Image_thumb(ids, img_ids,is_thumb, null, now_face ,upper_folder  ) );	
	}
	
	
	/// <summary>
	/// now_list is read only when is_thumb is true and now_face only when it is false, so the
	/// callers pass null for the unused target.
	/// </summary>
	private IEnumerator Draw_Image_thumb(string ids, string img_ids,bool is_thumb, GameObject now_list ,GameObject now_face, string upper_folder){
		FileManager fm = new FileManager();
		// The cache folder is created and scanned before check_exist_file is consulted.
		fm.make_new_folder( upper_folder + "/MonsterMirror" , "cache" );
		fm.ScanFolder( upper_folder + "/MonsterMirror/cache" );
		Shader shader = Shader.Find("Unlit/Transparent Colored");
		string filename = string.Empty;
		
		if(is_thumb){
			// For example, ids "kim" and img_ids "7" give "t_kim_7.jpg" for a thumbnail and
			// "kim_7.jpg" otherwise. Cache files are named without the ".jpg" suffix.
			filename = "t_" + ids + "_" + img_ids+ ".jpg";
		}else{
			filename = ids + "_" + img_ids + ".jpg";
		}
		
		// A non-empty result means a cached copy exists, so it is read from disk instead of the
		// server.
		string result = fm.check_exist_file( filename.Replace(".jpg",string.Empty ));
		
		if( result != string.Empty ){
			print("jnjs read locals");
			www = new WWW("file:///" + upper_folder + "/MonsterMirror/cache/" + filename.Replace(".jpg",string.Empty ) ) ;
			yield    return  www;
			Material mr =  new Material( shader );
			mr.mainTexture = www.texture ;
			if( is_thumb ){
				now_list.GetComponent<Item_rank_manager>().tex_face.material = mr;
			}else if( ! dont_show ){
				now_face.GetComponent<UITexture>().material = mr;
				stopAni();
			}
		}else{
			string url = string.Empty;
			if( is_thumb ){
				url = "http://rankserver.example/mm/user_image/thumb/" + filename;
			}else{
				url = "http://rankserver.example/mm/user_image/image/" + filename;
			}
			www = new WWW( url  ) ;
			yield    return  www;
			Material mr =  new Material( shader );
			mr.mainTexture = www.texture ;
			if( is_thumb ){
				now_list.GetComponent<Item_rank_manager>().tex_face.material = mr;
			}else if( ! dont_show ){
				print("stop ani");
				now_face.GetComponent<UITexture>().material = mr;
				stopAni();
			}
			
			yield return null;
			accessing_file  = upper_folder + "/MonsterMirror/cache/" + filename.Replace(".jpg",string.Empty ) ;
			// The bytes are written only if the request had no error and the resolved file's
			// parent directory equals the cache folder. A name that resolves elsewhere is not
			// written.
			if( www.error == null && Path.GetDirectoryName( Path.GetFullPath( accessing_file ) ) == Path.GetFullPath( upper_folder + "/MonsterMirror/cache" ) )
				File.WriteAllBytes( upper_folder + "/MonsterMirror/cache/" + filename.Replace(".jpg",string.Empty ), www.bytes ) ;	
		}
		
		
		// Both branches end here, so each helper object serves exactly one image and then removes
		// itself.
		www.Dispose();
		Destroy( this.gameObject );
	}
	
	private void stopAni(){
		GameObject ani_obj = GameObject.Find("Progress_Animation");
		ani_obj.GetComponent< progressAni_Manager >().stopAni();
	}
}
