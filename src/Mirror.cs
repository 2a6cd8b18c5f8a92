/*
 * A mirror in the 3D list that is either locked behind a star cost or opens into a live camera
 * close-up. Clicking an unlocked mirror registers it as the manager's currentMirror, flies and
 * spins it to the front, and switches its mesh and texture to the camera. SceneManager_mainJ then
 * calls the photo, save, share and ranking-upload coroutines here. CloseMirror animates it back to
 * its list slot and reloads its thumbnail. currentState and the collider block clicks while it
 * moves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.IO;

public class Mirror : MonoBehaviour 
{
	public enum State
	{
		Busy,		
		OnList,
		CloseUp
	}	
	public State currentState;
	/// <summary>
	/// Tracks which camera mesh is showing so ChangeCam can flip between the front and rear meshes.
	/// OpenMirror sets it back to true each time.
	/// </summary>
	bool isMeshForFrontCam=true;

	public JLangObj mirrorName;	
	/// <summary>
	/// A one-based number: Start reads isMirrorsOpen[id_temp-1], and the same number names the list
	/// thumbnail file and the screenshot thumbnail.
	/// </summary>
	public int id_temp;
	public int starsToOpen;
	public bool isLocked;

	public GameObject mirrorObj;
	public TextMesh star_count;
	public Texture2D img_unlocked;
	public Texture2D img_locked;
	public JLangObj jlang_locked;
	public JLangObj jlang_question_open_mirror;
	public Mesh listMesh;
	public Mesh mirrorMesh_front;
	public Mesh mirrorMesh_backward;

	Vector3 pos_initial;

	SceneManager_mainJ manager;
	User user;
	string path_forSaveRoot;
	bool has_takePic;

	[HideInInspector]
	public bool isSavedAlready;
	string fileName;


	void Awake()
	{
		manager=GameObject.Find("0_manager").GetComponent<SceneManager_mainJ>();
		user=GameObject.Find("0_user").GetComponent<User>();
	}


	void Start () 
	{
		// The lock state comes from the user's saved flags, e.g. id_temp 3 reads isMirrorsOpen[2].
		if(user.isMirrorsOpen[id_temp-1])  isLocked=false;
		else isLocked=true;

		this.gameObject.name=this.gameObject.name+'_'+mirrorName.eng;
		
		currentState=Mirror.State.OnList;

		if(!isLocked)
		{
			StartCoroutine(IEnum_apply_mirrorListThumbImage());
			star_count.renderer.enabled=false;
		}
		else
		{
			mirrorObj.renderer.material.mainTexture=img_locked;

			star_count.renderer.enabled=true;
			star_count.text=starsToOpen.ToString();
		}
	}

	IEnumerator IEnum_apply_mirrorListThumbImage()
	{
		path_forSaveRoot=JSave.instance.path_root;
		// The list thumbnail is the file temp/<id_temp> under the save root. TakePicture passes
		// the same id string to IEnum_saveScreenShot_thumb. If the file is absent, the plain
		// unlocked image shows.
		FileInfo fileInfo=new FileInfo(path_forSaveRoot+"/temp/"+id_temp);
		if(fileInfo.Exists)
		{
			JDebug.Log(this,"파일(리스트용 썸네일)이 존재합니다."+path_forSaveRoot+"/temp/"+id_temp);

			WWW www =new WWW("file:///"+path_forSaveRoot+"/temp/"+id_temp);

			yield return www;

			mirrorObj.renderer.material.mainTexture=www.texture;
			
			www.Dispose();
		}
		else
		{
			JDebug.Log(this,"파일이(리스트용 썸네일) 존재하지 않습니다."+path_forSaveRoot+"/temp/"+id_temp);
			mirrorObj.renderer.material.mainTexture=img_unlocked;
		}
	}

	void OnClick_this()//마우스 클릭시
	{				
		if(!isLocked)//잠김 상태가 아니면 통과
		{	
			if(currentState==Mirror.State.OnList)//거울이 가만히 서있어야 통과
			{
				manager.currentState=SceneManager_mainJ.State.BeforeTakePic;
				StartCoroutine(OpenMirror());				
			}
		}
		else//별 팝업 띄우기
		{
			// The popup is given the manager object and the method name "UnlockMirror", which acts
			// on currentMirror. This assignment must therefore come before the popup opens.
			manager.currentMirror=this;//내가 이 거울입니다 라는걸 전달
			JUI.instance.ShowTakeStarPopup(starsToOpen,manager.gameObject,"UnlockMirror");//사기
		}
	}

	IEnumerator OpenMirror()
	{
		manager.currentMirror=this;//내가 이 거울입니다 라는걸 전달
		// The list is set to Busy and this collider is disabled, so no other click can start while
		// the 1.5 s flight runs.
		manager.jList3D.currentState=JList3d.State.Busy;
		manager.ChangeToMirrorView();
		currentState=Mirror.State.Busy;

		this.collider.enabled=false;

		pos_initial = this.transform.localPosition;

		float transitionTime=1.5f;

		Hashtable hash=new Hashtable();
		hash.Add("ease",LeanTweenType.easeInOutSine);

		// The move and four full Y turns share the 1.5 s ease. The fade starts halfway (0.75 s)
		// and lasts 1.5 s, so it brightens again after the camera texture is applied at 1.5 s.
		LeanTween.move(this.gameObject,new Vector3(0,0.037f,-1.72f),transitionTime,hash);
		LeanTween.rotateY(this.gameObject,360*4,transitionTime,hash);
		StartCoroutine(FadeInAndOut_CamTexture(transitionTime,transitionTime*0.5f));

		// This hard-coded 1.5 equals transitionTime; changing one without the other makes the
		// camera appear before or after the flight ends.
		yield return new WaitForSeconds(1.5f);

		JCam.instance.Init(true,mirrorObj);//true mirrorObj - 프론트캠 사용, mirrorObj의 텍스쳐에 카메라 이미지를 입힘
		isMeshForFrontCam=true;

		mirrorObj.gameObject.GetComponent<MeshFilter>().mesh=mirrorMesh_front;		
		JCam.instance.Apply_WebCamTextureToMainTexture();//main texture를 카메라 이미지로 적용

		manager.currentState=SceneManager_mainJ.State.BeforeTakePic;
		currentState=Mirror.State.CloseUp;

	}

	/// <summary>
	/// With transitionTime 1.5, the tint drops 510 per second (255 * 3 / 1.5), reaching black at
	/// 0.5 s. It holds black until 1.0 s, climbs back over the last 0.5 s, and is finally forced to
	/// full white.
	/// </summary>
	IEnumerator FadeInAndOut_CamTexture(float transitionTime,float delay)
	{
		yield return new WaitForSeconds(delay);
		float t=0;
		float color=255;

		while(true)
		{
			t+=Time.deltaTime;
			if(t<transitionTime/3) 
			{
				color-=Time.deltaTime*255/transitionTime*3;
			}
			if(t>=transitionTime/3 && t<=transitionTime/3*2) 
			{
				//그냥 유지
			}
			if(t>transitionTime/3*2) 
			{
				color+=Time.deltaTime*255/transitionTime*3;
			}
			color=Mathf.Clamp(color,0,255);
			mirrorObj.renderer.material.SetColor("_Color",new Color32((byte)color,(byte)color,(byte)color,255));
			if(t>transitionTime)
			{
				mirrorObj.renderer.material.SetColor("_Color",new Color32(255,255,255,255));
				break;
			}
			yield return null;
		}
	}


	public IEnumerator TakePicture()
	{
		// The screenshot thumbnail is saved before the camera is turned off. The manager waits for
		// this whole coroutine before it plays the shutter.
		yield return StartCoroutine(JSave.instance.IEnum_saveScreenShot_thumb(id_temp.ToString()));

		JCam.instance.Turn_off_camera();
		manager.ChangeToMirrorView_afterTakePicture();		
		has_takePic=true;
		yield return null;
	}

	public void CloseMirror()//외부에서 호출
	{	
		StartCoroutine(IEnum_CloseMirror());
	}
	
	/// <summary>
	/// The collider stays off during the 0.5 s return tween. After it, the manager is put back in
	/// ListView, currentMirror is cleared, and the list returns to Wait, so a new mirror can then
	/// be opened.
	/// </summary>
	IEnumerator IEnum_CloseMirror()
	{		
		JCam.instance.resume_camera();
		currentState=Mirror.State.Busy;
		this.collider.enabled=false;
		JCam.instance.Turn_off_camera();//카메라 끄기
		
		//list로			
		mirrorObj.gameObject.GetComponent<MeshFilter>().mesh=listMesh;
		// Reloading from temp/<id_temp> shows the thumbnail saved for the latest photo, or the
		// unlocked image if none exists.
		StartCoroutine(IEnum_apply_mirrorListThumbImage());

		LeanTween.moveLocal(this.gameObject,pos_initial,0.5f);
		LeanTween.rotateY(this.gameObject,-360*2,0.5f);

		yield return new WaitForSeconds(0.5f);
		manager.currentMirror=null;
		manager.currentState=SceneManager_mainJ.State.ListView;
		JUI.instance.collider.enabled=false;
		currentState=Mirror.State.OnList;
		this.collider.enabled=true;
		manager.jList3D.currentState = JList3d.State.Wait;
	}


	/////////////////////////////////////////////////////////////부가메서드//////////////////////

	public IEnumerator IEnum_saveImg()
	{
		JDebug.Log(this,"이미지세이브");
		JUI.instance.ShowLoadingPopup();
		// The name is "mm" plus the current time as a file-time tick count, so each save normally
		// gets a new file rather than overwriting the previous one.
		fileName="mm"+System.DateTime.Now.ToFileTime()+".jpg";

		yield return StartCoroutine(JSave.instance.IEnum_saveScreenShot(fileName,true));// full화질 저장

		JUI.instance.HideLoadingPopup();

		isSavedAlready=true;
		JUI.instance.ShowToast("Save Complete",1.0f);
	}

	public void UploadImg_toRanking(string userId)
	{
		StartCoroutine(IEnum_uploadImg_toRanking(userId));
	}

	public IEnumerator IEnum_uploadImg_toRanking(string userId)
	{
		//업로드전에 함
		JUI.instance.ShowLoadingPopup();		

		// The list thumbnail is refreshed first. The full image is then saved only if it isn't
		// already, so fileName names a file on disk before the upload starts.
		yield return StartCoroutine(JSave.instance.IEnum_saveScreenShot_thumb(id_temp.ToString()));

		//이미지가 아직 저장안됐으면 저장부터
		//이미 저장된게 있다면 pass.
		if(!isSavedAlready)
		{
			fileName="mm"+System.DateTime.Now.ToFileTime()+".jpg";
			yield return StartCoroutine(JSave.instance.IEnum_saveScreenShot(fileName,true));
		}

		JDebug.Log(this,JUpload.instance,"이미지업로드");
		yield return StartCoroutine(JUpload.instance.IEnum_uploadImgAndThumb(fileName,userId,JUpload.Type.FileNameWithExtension));
		// On failure the user's upload allowance and saved info stay unchanged, and only the error
		// toast is shown.
		if(!JUpload.instance.has_upload_success)
		{
			JUI.instance.HideLoadingPopup();
			JUI.instance.ShowToast("network error",3);
			yield break;
		}

		// This spends one upload allowance only after the upload went through. The caller
		// checks that count is above 0.
		user.count_forEnableRankingUpload--;
		user.SaveUserInfo();

		JUI.instance.HideLoadingPopup();
		JUI.instance.ShowGiveStarsPopup(JpopupGiveStar.Type.RankingGift,2);//2개
	}

	public IEnumerator IEnum_Share()
	{
		if(!isSavedAlready)//기존에 저장된 이미지가 없었다면
		{
			yield return StartCoroutine(IEnum_saveImg());//저장부터하고
		}
		// The shared path is the save root plus fileName, so a photo saved earlier is shared as
		// that same file.
		JShare.instance.ShareFile(JSave.instance.path_root+"/"+fileName); //해당 파일 공유하기
	}

	public void ChangeCam()
	{
		// The camera switch and the mesh swap go together; isMeshForFrontCam must stay matched to
		// the active camera for the correct mesh to show.
		JCam.instance.Change_cam();
		isMeshForFrontCam=!isMeshForFrontCam;

		if(isMeshForFrontCam)
			mirrorObj.gameObject.GetComponent<MeshFilter>().mesh=mirrorMesh_front;
		else
			mirrorObj.gameObject.GetComponent<MeshFilter>().mesh=mirrorMesh_backward;
	}
	/////////////////////////////////////////////////////////////부가메서드//////////////////////

}
