/*
 * Runs the mirror scene through three states: browsing the list, framing a photo, and reviewing
 * one. It slides the UI panels in and out for each change and forwards button clicks to the
 * currentMirror that Mirror sets when it opens. isBusy blocks a new photo while a transition or
 * the shutter effect runs. Leaving for the gallery or ranking scenes records this scene as the
 * previous one. Mirrors bought with stars are unlocked here through a message from the popup.
 */
using UnityEngine;
using System.Collections;

public class SceneManager_mainJ : MonoBehaviour 
{
	public enum State
	{
		ListView,
		BeforeTakePic,
		AfterTakePic,
	}
	public State currentState;	
	public Mirror currentMirror;
	
	public GameObject uiPanel_takePhoto;
	public GameObject uiPanel_after_takePhoto;
	public GameObject uiPanel_galleryBtn;
	public GameObject uiPanel_changeCamBtn;
	public GameObject cameraShutter;
	public GameObject cameraScreen;
	public GameObject waterMark;
	
	public TextMesh text3d_message;
	public JLangObj jlang_title_save_again;
	public JLangObj jlang_msg_save_again;
	public JLangObj jlang_title_save_complete;
	public JLangObj jlang_msg_save_complete;
	public JLangObj jlang_sorry;
	public JLangObj jlang_sorry_forRankLimit;
	public JLangObj jlang_pointNotice;
	
	public JList3d jList3D;
	
	User user;
	
	/// <summary>
	/// Set by the view changes, the photo sequence and the screen fade; only OnClick_TakePhoto
	/// checks it.
	/// </summary>
	public bool isBusy;
	
	//---------------------------------------------------//	
	void Awake()
	{
		// The user is fetched in Awake because the log lines below read it before Start runs.
		user=GameObject.Find("0_user").GetComponent<User>();
		JDebug.Log(this,"랭킹업로드 시도 - 업로드 가능횟수 : "+ user.count_forEnableRankingUpload);
		JDebug.Log(this,"유저 고유아이디 : "+user.gameObject.GetInstanceID());
	}

	IEnumerator Start () 
	{
		Screen.sleepTimeout=SleepTimeout.NeverSleep;//슬립 비활성

		user=GameObject.Find("0_user").GetComponent<User>();
		user.previousScene="1_Title";//실제 게임화면에서 넘어옴(선물받지 못함)
		
		// The shutter clip plays at 2.5x speed. The waits in IEnum_TakePhoto and
		// IEnum_ChangeScreenTransparent divide the clip length by this speed, so they must change
		// with it.
		cameraShutter.animation["Default Take"].speed=2.5f;
		cameraShutter.SetActive(false);

		jList3D.ShowList();//대기중이던 리스트 보이기 시작. 거울 아이템들은 스스로 알아서 잠김해제에 반응함

		yield return new WaitForSeconds(3.2f);
		JUI.instance.ShowToast(jlang_pointNotice.GetString(),2.5f);
	}
	//-----------------------------------//


	void UnlockMirror()
	{
		print("mirror unlock!");
		
		currentMirror.isLocked=false;
		currentMirror.mirrorObj.renderer.material.mainTexture=currentMirror.img_unlocked;
		currentMirror.star_count.gameObject.SetActive(false);

		// Marks the list index of the current mirror's object as open. Mirror.Start reads
		// isMirrorsOpen[id_temp-1], so a mirror's list position must equal its id_temp minus one.
		for(int i=0;i<jList3D.listItems.Length;i++)
		{
			if(jList3D.listItems[i]==currentMirror.gameObject)
			{
				print(i.ToString());
				user.isMirrorsOpen[i]=true;//현재 열린 거울목록에 추가
				user.SaveUserInfo();//바로 저장시킨다
			}
		}
	}	
	//-----------------------------------//
	public void ChangeToMirrorView()
	{
		StartCoroutine(IEnum_ChangeToMirrorView());
	}
	IEnumerator IEnum_ChangeToMirrorView()
	{
		isBusy=true;
		currentState=SceneManager_mainJ.State.BeforeTakePic;
		
		// The photo panel slides in at once. The change-camera button follows after 1.5 s, the
		// same time the mirror's flight takes.
		LeanTweenJ.Move_local_y(uiPanel_takePhoto,-400,0.5f,LeanTweenType.easeOutSine);
		
		yield return new WaitForSeconds(1.5f);
		LeanTweenJ.Move_local_x(uiPanel_changeCamBtn,0,0.5f,LeanTweenType.easeOutSine);
		isBusy=false;
	}
	//-----------------------------------//
	public void ChangeToMirrorView_afterTakePicture()
	{
		// Started by name so OnClick_ReturnToTakePhoto can stop it with StopCoroutine(string),
		// which only stops coroutines started with a string.
		StartCoroutine("IEnum_ChangeToMirrorView_afterTakePicture");
	}
	public IEnumerator IEnum_ChangeToMirrorView_afterTakePicture()
	{
		yield return new WaitForSeconds(1);
		
		LeanTweenJ.Move_local_y(uiPanel_after_takePhoto,-400,0.5f,LeanTweenType.easeOutSine);
		
		LeanTweenJ.Move_local_x(uiPanel_galleryBtn,0,0.5f,LeanTweenType.easeOutSine);
		LeanTweenJ.Move_local_x(uiPanel_changeCamBtn,150,0.5f,LeanTweenType.easeOutSine);
		
		yield return new WaitForSeconds(0.5f);
		// Text input is enabled only after the panels have finished sliding, 1.5 s after the call.
		JInput_Text3D.instance.isAvailable=true;
	}
	//-----------------------------------//
	public void ChangeToListView()
	{		
		StartCoroutine(IEnum_ChangeToListView());
	}
	IEnumerator IEnum_ChangeToListView()
	{		
		isBusy=true;
		LeanTweenJ.Move_local_y(uiPanel_takePhoto,-800,0.5f,LeanTweenType.easeOutSine);
		LeanTweenJ.Move_local_y(uiPanel_after_takePhoto,-800,0.5f,LeanTweenType.easeOutSine);


		LeanTweenJ.Move_local_x(uiPanel_changeCamBtn,150,0.5f,LeanTweenType.easeOutSine);
		
		// The mirror's own coroutine resets the manager to ListView and clears currentMirror once
		// its return tween ends.
		if(currentMirror!=null) currentMirror.CloseMirror();
		
		yield return new WaitForSeconds(0.5f);
		isBusy=false;
	}
	//-----------------------------------//
	public void OnClick_TakePhoto()
	{		
		if(!isBusy)	StartCoroutine(IEnum_TakePhoto());
	}	
	IEnumerator IEnum_TakePhoto()
	{		
		isBusy=true;
		
		// The mirror's thumbnail is saved and its camera stopped before the shutter plays. The
		// screen darkening then runs alongside the shutter.
		yield return StartCoroutine(currentMirror.TakePicture());

		StartCoroutine(IEnum_ChangeScreenTransparent(255));
		
		cameraShutter.SetActive(true);
		cameraShutter.animation.Play();
		// A 1 s clip at speed 2.5 plays for 0.4 s, so this waits 0.4 s.
		yield return new WaitForSeconds(cameraShutter.animation["Default Take"].length/2.5f);//빠른속도로 재생해서, 그만큼 기다림.
		
		waterMark.SetActive(true);
		
		cameraShutter.SetActive(false);
		
		currentState=SceneManager_mainJ.State.AfterTakePic;
		
		isBusy=false;
	}
	IEnumerator IEnum_ChangeScreenTransparent(float alpha)//다찍은 후 꺼줌
	{
		// length/5 is half of the sped-up playback (length / 2.5 / 2), plus 0.025 s.
		yield return new WaitForSeconds(cameraShutter.animation["Default Take"].length/5+0.025f);//샷터가 검은색으로 가려질때까지 기다림
		
		cameraScreen.renderer.material.SetColor("_Color",new Color32(0,0,0,255));//3d 카메라 오브젝트를 까맣게	- 촬영을 유지시킴
		
		yield return new WaitForSeconds(0.3f);	
		
		while(true)
		{
			isBusy=true;
			
			// Starting from 255, alpha falls 200 per second, so the black overlay clears in about
			// 1.3 s.
			alpha-=Time.deltaTime*200;
			cameraScreen.renderer.material.SetColor("_Color",new Color32(0,0,0,(byte)alpha));
			
			if(alpha<=0)
			{
				cameraScreen.renderer.material.SetColor("_Color",new Color32(0,0,0,0));
				break;
			}
			yield return null;
		}
		isBusy=false;
	}
	//-----------------------------------//
	public void OnClick_ReturnToTakePhoto()
	{
		// Clearing this makes the next photo be saved as a new file before any share or upload.
		currentMirror.isSavedAlready=false;
		// Stops a pending after-photo slide so it cannot re-enable text input after it is turned
		// off here.
		StopCoroutine("IEnum_ChangeToMirrorView_afterTakePicture");
		JInput_Text3D.instance.isAvailable=false;

		JInput_Text3D.instance.Clear();//텍스트 매쉬오브젝트 비워주기 (매쉬도 꺼준다)
		
		StartCoroutine(IEnum_ReturnToTakePhoto());
	}
	IEnumerator IEnum_ReturnToTakePhoto()
	{		
		isBusy=true;
		
		waterMark.SetActive(false);
		//----------------------
		currentState=SceneManager_mainJ.State.BeforeTakePic;
		
		JCam.instance.Turn_on();
		
		LeanTweenJ.Move_local_y(uiPanel_after_takePhoto,-900,0.5f,LeanTweenType.easeOutSine);
		LeanTweenJ.Move_local_x(uiPanel_galleryBtn,150,0.5f,LeanTweenType.easeOutSine);
		LeanTweenJ.Move_local_x(uiPanel_changeCamBtn,0,0.5f,LeanTweenType.easeOutSine);
		
		yield return new WaitForSeconds(0.5f);
		
		isBusy=false;		
	}
	
	//-----------------------------------//
	void OnClick_SavePhoto()
	{		
		if(currentMirror.isSavedAlready)
		{
			// Asks for confirmation before saving the same photo again; declining runs the empty
			// delegate and saves nothing.
			JUI.instance.ShowDialog(jlang_title_save_again.GetString(),jlang_msg_save_again.GetString(),
			                        delegate {StartCoroutine(currentMirror.IEnum_saveImg());}, delegate{} );
		}
		else
		{
			StartCoroutine(currentMirror.IEnum_saveImg());		
		}
	}
	//-----------------------------------//	
	void OnClick_changeCam()
	{		
		currentMirror.ChangeCam();
	}
	//-----------------------------------//
	void OnClick_toGallery()
	{
		JUI.instance.ShowLoadingPopup();
		// Records this scene so the next scene can return here.
		user.previousScene=Application.loadedLevelName;//여기로 돌아옴(선물받을 수 O)
		Application.LoadLevelAsync("3_Gallery");
	}
	//-----------------------------------//
	void OnClick_toRanking()
	{
		JUI.instance.ShowLoadingPopup();
		user.previousScene=Application.loadedLevelName;//여기로 돌아옴(선물받을 수 O)
		Application.LoadLevelAsync("4_Rank");
	}
	//-----------------------------------//
	void OnClick_registRanking()//기존 이미지 사용
	{
		if(user.isLogin)//로그인 상태라면
		{			
			// The allowance is only checked here; Mirror decrements it after an upload succeeds.
			if(user.count_forEnableRankingUpload>0)
			{
				StartCoroutine(currentMirror.IEnum_uploadImg_toRanking(user.userId));
			}
			//업로드가 가능한 횟수를 넘기면. 겁나 소리치고 시작안해줌.
			else
			{
				JUI.instance.ShowAlert(jlang_sorry.GetString(),jlang_sorry_forRankLimit.GetString(), delegate{});
			}
		}
		else
		{
			JUI.instance.ShowLoginPopup();
		}
	}	
	//-----------------------------------//		
	void OnClick_share()
	{		
		StartCoroutine(currentMirror.IEnum_Share());		
	}
	void OnComplete_share()
	{		
		JUI.instance.ShowGiveStarsPopup(JpopupGiveStar.Type.ShareGift,2);//2개		
	}

}
