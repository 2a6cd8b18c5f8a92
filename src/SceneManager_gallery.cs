using UnityEngine;
using System.Collections;
using System;

public class SceneManager_gallery : MonoBehaviour
{
	public enum State
	{
		ListView,
		CloseUpView,
		
		Busy // animating
	}
	
	public State currentState;
	public GameObject prefab_galleryItem;
	public GameObject[] objs_galleryItem ;
	public GameObject panel_forGalleryCloseUp; // 클로즈업 패널(삭제, x)
	public GameObject panel_forPaging;
	public JLangObj jlang_sorry;
	public JLangObj jlang_sorry_forRankLimit;

    private User user;

	private GalleryItem currentGalleryItem; // currently selected galleryItem
	private float transitionTime = 0.3f; // sec
    void OnEnable()
    {
        JList3d_paging.onPageChanged += OnPageChanged;
    }
    void OnDisable()
    {
        JList3d_paging.onPageChanged -= OnPageChanged;
    }

	void Awake()
	{
        user = GameObject.Find("0_user").GetComponent<User>();

        JDebug.Log(this, "업로드 가능횟수 : " + user.count_forEnableRankingUpload); 
        JDebug.Log(this, "유저 고유아이디 : " + user.gameObject.GetInstanceID());
	}
	
	// Use this for initialization	
	void Start ()
	{
        // Setting thumbnail items
        GenerateListItems(1);
        StartCoroutine(JList3d.instance.IEnum_Init(objs_galleryItem, JGal.instance.total_ImgNo, JGal.instance.imgNo_per_Page, 1, 1 ));
	}
	
	void OnPageChanged(int page, int firstPageNo)
	{
        GenerateListItems(page);
        JList3d.instance.Init(objs_galleryItem, JGal.instance.total_ImgNo, JGal.instance.imgNo_per_Page, JList3d.instance.manager_paging.currentPageNo, firstPageNo);
	}
	


	void GenerateListItems(int page)
	{
		// destroy old items
		for (int i = 0; i < JList3d.instance.listItems.Length; i++)
		{
			Destroy(JList3d.instance.listItems[i]) ;
		}
		
		// Load files in specific folder
        JGal.instance.Scan_NowPage( page );
		
		// making gallery items
        objs_galleryItem = new GameObject[JGal.instance.thumbs_NowPage.Length];
        for (int i = 0; i < JGal.instance.thumbs_NowPage.Length; i ++) {
			objs_galleryItem[i] = Instantiate( prefab_galleryItem, new Vector3(0,1000,-1000), Quaternion.identity ) as GameObject ; // outside view
			
			// getting file uris from path
			string thumbData_uri = JGal.instance.thumbs_NowPage[i];
			
			// updating galleryItem's image thumb. Warning : texture is not loaded yet
			objs_galleryItem[i].GetComponent<GalleryItem>().UpdateItems( thumbData_uri );
		}

	}

	// Change this galleryItem to CloseUp-Mode & Show buttons
	public IEnumerator IEnum_ChangeToCloseUpView (GalleryItem item )
	{
		print ("close up!!"); 
		currentState = State.Busy; // to prevent user's input
        JList3d.instance.currentState = JList3d.State.Busy; // to prevent user's input
		currentGalleryItem = item;

		// UI transition
		LeanTweenJ.Move_local_y( panel_forGalleryCloseUp,-400, transitionTime, LeanTweenType.easeOutSine);
		LeanTweenJ.Move_local_y( panel_forPaging,-300, transitionTime, LeanTweenType.easeOutSine);

		// Enlarge image 
		item.ChangeThumbToFullImage();
		LeanTween.scaleY( item.gameObject, 0.88f, transitionTime, JAni.LeanTweenHash( LeanTweenType.linear ));
        LeanTween.move(item.gameObject, new Vector3(0.0f, 0.0294f, -1.72f), transitionTime, JAni.LeanTweenHash(LeanTweenType.linear));

		yield return new WaitForSeconds( transitionTime);
		currentState = State.CloseUpView;
	}
	// Change this galleryItem to ListView-Mode & Hide buttons
	public IEnumerator IEnum_ChangeToListView()
	{	
		currentState = State.Busy; // to prevent user's input
		
		// UI transition
		LeanTweenJ.Move_local_y( panel_forGalleryCloseUp,-600, transitionTime, LeanTweenType.easeOutSine);
		LeanTweenJ.Move_local_y( panel_forPaging, -205, transitionTime, LeanTweenType.easeOutSine);
		
		// Shrink image
		currentGalleryItem.ChangeFullImageToThumb();
        LeanTween.moveLocal(currentGalleryItem.gameObject, currentGalleryItem.pos_local_initial, transitionTime, JAni.LeanTweenHash(LeanTweenType.easeInOutSine));
        LeanTween.scaleY(currentGalleryItem.gameObject, 1f, transitionTime);

		yield return new WaitForSeconds( transitionTime);
        currentState = State.ListView;
        JList3d.instance.currentState = JList3d.State.Wait; // to accept user's input

	}

	// Delete Current GalleryItem
	public IEnumerator IEnum_DeleteCurrentGalleryItem()
	{
		currentState = State.Busy;
		
		// UI transition
		LeanTweenJ.Move_local_y( panel_forGalleryCloseUp,-600, transitionTime, LeanTweenType.easeOutSine);
		LeanTweenJ.Move_local_y( panel_forPaging,-205, transitionTime, LeanTweenType.easeOutSine);


		// Delete file
		JGal.instance.DeleteGalleryItemFile(currentGalleryItem.m_thumbPath + ".jpg"); // Warning : Thumb램파일도 지움. 그래서 m_ThumbPath에 확장자 붙여서써야..
		StartCoroutine("IEnum_DestroyGalleryItem"); // Deleting effect
		

		// Rendering refinement
        if (JGal.instance.imgs_NowPage.Length > 1) // there is more images in now page
        {
            JGal.instance.Scan_NowPage(JList3d_paging.instance.currentPageNo);
        }
        else // last image on now page is deleted.load previous page
        {
            JGal.instance.Scan_NowPage(JList3d_paging.instance.currentPageNo - 1);
        }

		// wait for deleting file properly
		yield return null; 
		
		// Destroy all thumbs and make others
        int page_tobeLoaded = Mathf.Min(JGal.instance.total_Page, JList3d.instance.manager_paging.currentPageNo); // 지운 사진 1장이고 지울사진 있는 페이지가 마지막일때 전 페이지로 이동
        GenerateListItems(page_tobeLoaded);
        JList3d.instance.Init(objs_galleryItem, JGal.instance.total_ImgNo, JGal.instance.imgNo_per_Page, page_tobeLoaded, JList3d_paging.instance.startPageNo);
		
		currentState = State.ListView;

	}

	// Destroy current galleryItem
	public IEnumerator IEnum_DestroyGalleryItem()
	{
		// Generating clone
		GameObject obj = Instantiate( currentGalleryItem.gameObject  ) as GameObject;
		obj.transform.parent = GameObject.Find("0_Jlist3D").transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.position = currentGalleryItem.transform.position;
		
		// Animating
		LeanTween.move( obj,  new Vector3(1f, 0f, -0f),0.8f, JAni.LeanTweenHash(LeanTweenType.easeInOutSine));
		LeanTween.rotateY( obj, 360f*3f, 0.8f, JAni.LeanTweenHash(LeanTweenType.easeInOutSine));
		
		// Waiting for destroy
		yield return new WaitForSeconds(0.8f);
		Destroy(obj);
	}
		
	//-------------------------------------------
	// Event Handling functions
	// -----------------------------------------
	
	void OnClick_toMirrorList()
	{
        JUI.instance.ShowLoadingPopup();
		Application.LoadLevelAsync( "2_Pic" ); // to collage scene
	}	
	void OnClick_toRankScene()
	{
        user.previousScene = Application.loadedLevelName;
        JUI.instance.ShowLoadingPopup();
		Application.LoadLevelAsync( "4_Rank" ); // to rank scene
	}
	void OnClick_toListView()
	{
		StartCoroutine("IEnum_ChangeToListView");
	}
	
	// Current galleryItem Clicked 
	void OnClick_DeleteCurrentGalleryItem()
	{
        StartCoroutine("IEnum_DeleteCurrentGalleryItem");
	}
	
	void OnClick_registRanking()
	{
        if (user.isLogin)
        {
            JDebug.Log(this, "랭킹업로드 시도 - 업로드 가능횟수 : " + user.count_forEnableRankingUpload);
            JDebug.Log(this, "유저아이디 : " + user.userId);
            if (user.count_forEnableRankingUpload > 0)
            {
                StartCoroutine(IEnum_uploadGalleryItem());
            }
            else
            {                

                JUI.instance.ShowAlert(jlang_sorry.GetString(), jlang_sorry_forRankLimit.GetString(), () =>
                {
                });
            }
        }
        else
        {
            JUI.instance.ShowLoginPopup(string.Empty, string.Empty);
        }  
	}
	
	void OnClick_share()
	{
        JShare.instance.ShareFile(currentGalleryItem.path_image );
	}
    void OnComplete_share()
    {
        JUI.instance.ShowGiveStarsPopup(JpopupGiveStar.Type.ShareGift, 2);
    }
	 

    public void UploadGalleryItem()
    {
        StartCoroutine(IEnum_uploadGalleryItem());
    }
    IEnumerator IEnum_uploadGalleryItem()
    {
        // show please wait popup
        JUI.instance.ShowLoadingPopup();

        // uploading a image
        yield return StartCoroutine(JUpload.instance.IEnum_uploadImgAndThumb(currentGalleryItem.path_image, user.userId, JUpload.Type.FileFullPath));
        if (!JUpload.instance.has_upload_success)
        {
            JUI.instance.HideLoadingPopup();
            JUI.instance.ShowToast("network error", 3);
            yield break;
        }
        

        user.count_forEnableRankingUpload--;
        user.SaveUserInfo();


        // hide loading popup
        JUI.instance.HideLoadingPopup();		
        // show upload popup
        JUI.instance.ShowGiveStarsPopup(JpopupGiveStar.Type.RankingGift, 2);
    }

}
