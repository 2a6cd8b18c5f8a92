/*
 * Share popup that pops in and closes on Escape or on any of its three buttons, each ignored while
 * the inherited isBusy flag is set.
 */
using UnityEngine;

public class JpopupShare : Jpopup {

  #region ■ Public

  public void Show(){
    StartMonitoringInput();
    JAni.instance.PopUI( gameObject, new Vector3( 0, 0 , -200 ) );
  }

  #endregion

  #region ■ Pre-action

  public override void OnEscPressed(){
    if( !isBusy ){
      Hide();
    }
  }
  
  #endregion
  void OnClick_share(){
    if( !isBusy ){
      Hide();
    }
  }
  void OnClick_funnyrank(){
    if( !isBusy ){
      Hide();
    }
  }
  void OnClick_cancel(){
    if( !isBusy ){
      Hide();
    }
  }
}
