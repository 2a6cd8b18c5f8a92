/*
 * Test panel whose click handlers open JUI alerts, dialogs, login and loading popups and toasts,
 * while Update writes JUI.isBusy into a label every frame.
 */
using UnityEngine;

public class JuiTestButtonControl : MonoBehaviour {

  public UILabel label_isBusy;

  void OnClick_alert(){
    JUI.instance.ShowAlert( "Title" , "Test Message" );
  }

  void OnClick_dialog(){
    JUI.instance.ShowDialog( "Title" , "Test Message" );
    
    // Also fires a toast, so a dialog and a toast show together.
    OnClick_toast();
  }

  void OnClick_login(){
    JUI.instance.ShowLoginPopup();
  }

  void OnClick_join(){
  }
  void OnClick_loading(){
    JUI.instance.ShowLoadingPopup();
  }

  void OnClick_share(){
  }

  void OnClick_toast(){
    JUI.instance.ShowToast( "Showing Toast" , 2);
  }

  void OnClick_social_gift(){

  }

  void OnClick_mirror_open(){

  }

  void Update(){
    label_isBusy.text = "JUI isBusy : " + JUI.instance.isBusy.ToString();
  }
}
