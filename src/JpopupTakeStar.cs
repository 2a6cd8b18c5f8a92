/*
 * Asks the player to spend stars to open a mirror: Show stores a callback target and method, then
 * lays out the message before popping the panel. Yes burns the stars one by one behind a particle
 * effect, then sends the callback and hides.
 */
using UnityEngine;
using System.Collections;

public class JpopupTakeStar : Jpopup {

  public TextMesh text3d_starCount;
  public TextMesh text3d_msg;
  public JLangObj jlang_question_open_mirror;
  public GameObject prefab_particle_starDestroy;
  int required_starCount;
  GameObject targetObj;
  string targetMethod;


  #region ■ Public	

  public void Show(int starCount , GameObject targetObj , string targetMethod ) {
    this.targetObj = targetObj;
    this.targetMethod = targetMethod;

    print("star_take_obj run show!!!");

    required_starCount = starCount;
    text3d_starCount.text = starCount.ToString();

    StartCoroutine( IEnum_show() );

    StartMonitoringInput();
  }
  
  #endregion

  IEnumerator IEnum_show(){
    Text3D_Arranger_Auto text3dArrange = text3d_msg.GetComponent<Text3D_Arranger_Auto>();
    text3d_msg.text = jlang_question_open_mirror.GetString();
    text3dArrange.text = jlang_question_open_mirror.GetString();
    text3dArrange.Recalculate();
    // Recalculate has just cleared finish_first_arrange, so this waits until wrapping and
    // measuring end and the panel pops with its final layout.
    while (!text3dArrange.finish_first_arrange) {
      yield return null;
    }

    JAni.instance.PopUI( gameObject, new Vector3( 0, 0 , -200 ) );
    
    yield return null;    
  }

  #region ■ Pre-action

  public override void OnEscPressed(){
    if( !isBusy ){
      Hide();
    }
  }

  void OnClick_Yes(){
    if( !isBusy ){
      StartCoroutine( Ienum_OnClick_yes() );
    }
  }
  void OnClick_No(){
    if( !isBusy ){
      Hide();
    }
  }

  IEnumerator Ienum_OnClick_yes(){
    GameObject particle = Instantiate( prefab_particle_starDestroy , new Vector3( 0.187147f, 0.927175f, -2.046839f ), Quaternion.identity  ) as GameObject;
    // Spreads the countdown over about 1.5 seconds: 3 stars wait 0.5 s each. With 0 stars the
    // float division gives infinity and the loop is skipped.
    float countDuration = 1.5f/ required_starCount;
    while( required_starCount > 0 ){
      required_starCount--;
      user.GetStars( -1 );
      yield return new WaitForSeconds( countDuration );
    }
    particle.particleSystem.enableEmission = false;

    // Emission is stopped first so live particles can fade for half a second before the object is
    // destroyed.
    yield return new WaitForSeconds( 0.5f );
    Destroy( particle );
    targetObj.SendMessage( targetMethod );
    Hide();
  }

  #endregion
}
