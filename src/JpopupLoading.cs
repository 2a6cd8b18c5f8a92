/*
 * Modal loading popup: Show pops it and starts a spinner coroutine that never ends by itself, and
 * Escape does nothing here.
 */
using UnityEngine;
using System.Collections;

public class JpopupLoading : Jpopup {

  public GameObject loading_img;

  #region ■ Public	

  public void Show(){
    JAni.instance.PopUI( gameObject, new Vector3( 0, 0 , -200 ) );
    StartCoroutine( "RotateLoadingUI" );
  }

    
  IEnumerator RotateLoadingUI(){
    while( true ){
      // Turns 100 degrees per second about local z, which is about 1.7 degrees a frame at 60 fps.
      loading_img.transform.Rotate( Vector3.forward * Time.deltaTime * 100 );
      yield return null;
    }
  }	

  #endregion
    
  #region ■ Pre-action

  public override void OnEscPressed(){
  }
  
  #endregion
}
