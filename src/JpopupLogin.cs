/*
 * Login popup: Show fills the id and password fields and pops the panel, and OK runs a coroutine
 * that calls JLogin, waits while it is busy, and toasts a message for the resulting mode. On
 * success it marks the scene's "0_user" object as logged in, fires an optional SendMessage
 * callback, starts an upload chosen by the current scene, and hides. The inherited isBusy flag
 * blocks every button and Escape while a login is in flight.
 */
using UnityEngine;
using System.Collections.Generic;

public class JpopupLogin : Jpopup {

  public UIInput input_id;
  public UIInput input_pw;
  public JLangObj jlang_error_blank;
  public JLangObj jlang_error_network;
  public JLangObj jlang_no_id;
  public JLangObj jlang_wrong_pw;
  public JLangObj jlang_login_fail;
  public JLangObj jlang_login_success;
  public GameObject LoginSuccess_EventTarget;
  public string LoginSuccess_EventFunc;


  #region ■ Public	

  /// <summary>
  /// Both arguments default to empty, so a bare Show() clears the fields.
  /// </summary>
  public void Show(string id = "" , string pw = ""){
    input_id.text = id;
    input_pw.text = pw;
    JAni.instance.PopUI( gameObject, new Vector3( 0, 0 , -200 ) );
    StartMonitoringInput();
  }
	
  #endregion	

  #region ■ Pre-action

  public override void OnEscPressed(){
    if( !isBusy ){
      Hide();
    }
  }
  
  #endregion

  void Onclick_ok(){
    if( !isBusy ){
      StartCoroutine( IEnum_login() );
    }
  }
  void Onclick_cancel(){
    if( !isBusy ){
      Hide();
    }
  }

  void OnClick_join(){
    if( !isBusy ){
      JUI.instance.ShowJoinPopup( true );
      Hide();
    }
  }

  void On_loginSuccess(){
    
    User userscript = GameObject.Find("0_user").GetComponent<User>() ;
    userscript.isLogin = true;
    userscript.userId = input_id.text;

    if( LoginSuccess_EventTarget != null && LoginSuccess_EventFunc != string.Empty ){
      LoginSuccess_EventTarget.SendMessage( LoginSuccess_EventFunc );
    }

    // The scene name picks the follow-up: "2_Pic" uploads the current mirror image to ranking
    // under the new user id, "3_Gallery" uploads a gallery item, and any other scene does nothing.
    switch( Application.loadedLevelName ){
      case "2_Pic":
        SceneManager_mainJ sceneManager_mainJ = GameObject.Find("0_manager").GetComponent<SceneManager_mainJ>();
        sceneManager_mainJ.currentMirror.UploadImg_toRanking( userscript.userId );
        break;
      case "3_Gallery":
        SceneManager_gallery sceneManager_gallery = GameObject.Find("0_manager").GetComponent<SceneManager_gallery>();
        sceneManager_gallery.UploadGalleryItem();
        break;
      default:
        break;
    }
  }

  System.Collections.IEnumerator IEnum_login(){

    isBusy = true;

    JLogin.instance.Login( input_id.text , input_pw.text );
    // Polls JLogin once per frame until its request finishes, so mode is read only after that.
    while (JLogin.instance.is_busy) {
      yield return null;
    }

    switch (JLogin.instance.mode) {
      case JLogin.MODE.Error_blank:
        JUI.instance.ShowToast( jlang_error_blank.GetString(), 2 );
        break;
      case JLogin.MODE.Error_network:
        JUI.instance.ShowToast( jlang_error_network.GetString() , 2 );
        break;
      case JLogin.MODE.Error_noId:
        JUI.instance.ShowToast( jlang_no_id.GetString() , 2 );
        break;
      case JLogin.MODE.Error_wrongPw:
        JUI.instance.ShowToast( jlang_wrong_pw.GetString() , 2 );
        break;
      case JLogin.MODE.Login_fail:
        JUI.instance.ShowToast( jlang_login_fail.GetString() , 2 );
        break;
      case JLogin.MODE.Login_success:
        JUI.instance.ShowToast( jlang_login_success.GetString() , 2 );
        JLogin.instance.Refresh();
        On_loginSuccess();
        // Hide comes after On_loginSuccess, which still reads input_id.text.
        Hide();
        break;
    }

    // Cleared after every outcome, including any mode the switch does not list, so the buttons
    // unlock again.
    isBusy = false;

    
    
  }
}
