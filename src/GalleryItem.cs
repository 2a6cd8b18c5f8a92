/*
 * Shows one gallery image on its mesh and, when clicked in list view, passes itself to the gallery
 * scene manager for the close-up. UpdateItems must run first, because it sets the base path that
 * both swap methods use.
 */
using UnityEngine;

public class GalleryItem : MonoBehaviour 
{
	public enum State
	{
		Busy,
		OnList,
		CloseUp
	}	
	public State currentState;

	public GameObject obj_galleryMesh;
	
	SceneManager_gallery manager;	
	
	[HideInInspector]
	public Vector3 pos_local_initial;

	public string path_image;
	public string path_imageThumb;

	[HideInInspector]public string m_thumbPath;

	void Awake()
	{
		// The manager is found by the object name "0_manager" in Awake, so that object must
		// already exist in the scene when this item wakes.
		manager=GameObject.Find("0_manager").GetComponent<SceneManager_gallery>();		
	}
	
	public void UpdateItems(string thumbPath)
	{
		m_thumbPath=thumbPath;
		StartCoroutine(JGal.instance.IEnum_ApplyThumbNailToObj(obj_galleryMesh,thumbPath));
		path_imageThumb=m_thumbPath;
		// The full image path is the thumbnail path plus ".jpg", e.g. "photos/img1" gives
		// "photos/img1.jpg"; ChangeThumbToFullImage builds the same path from m_thumbPath.
		path_image=m_thumbPath+".jpg";
	}
	
	public void ChangeThumbToFullImage()
	{
		StartCoroutine(JGal.instance.IEnum_ApplyThumbNailToObj(obj_galleryMesh,m_thumbPath+".jpg"));
	}
	
	public void ChangeFullImageToThumb()
	{
		StartCoroutine(JGal.instance.IEnum_ApplyThumbNailToObj(obj_galleryMesh,m_thumbPath));
	}
	
	void OnClick_this()
	{				
		if(manager.currentState==SceneManager_gallery.State.ListView)//거울이 가만히 서있어야 통과
		{									
			// The list position is stored before the close-up coroutine starts, so it holds where
			// the item sat at click time.
			pos_local_initial=this.transform.localPosition;
			StartCoroutine(manager.IEnum_ChangeToCloseUpView(this));//자기자신 전달
		}
	}	
}
