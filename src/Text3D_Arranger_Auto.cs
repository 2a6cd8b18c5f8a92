/*
 * Wraps a TextMesh's text to target_width and measures the result. Operate_Arrange builds hidden
 * copies of the mesh for measuring, Arrange_3DText runs Arrage_3D_Text passes until the line count
 * settles, and the joined lines are written back before a fresh BoxCollider gives width and
 * height. With isAutoApplied, Start does a first pass and then watches for text changes; otherwise
 * callers set text and call Recalculate, and finish_first_arrange tells them when the result is
 * ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Text3D_Arranger_Auto : MonoBehaviour {
  public GameObject prefab_3dText;
	public int max_char;

  public float target_width;
  public float width;
  public float height;

  TextMesh[] text_meshs;
  string out_str;
  string last_str;

  public string text;
  public bool isAutoApplied;
  [HideInInspector]
  public bool finish_first_arrange;

  IEnumerator Start(){
    if (isAutoApplied) {
      finish_first_arrange = false;
      yield return null;
      text = GetComponent<TextMesh>().text;
      yield return StartCoroutine( "Operate_Arrange" );
      finish_first_arrange = true;
      // Records the wrapped text, so the watcher in Updating does not react to this pass's own
      // output.
      last_str = GetComponent<TextMesh>().text;
      StartCoroutine( "Updating" );
    }
  }

  IEnumerator Updating(){
    while( true ){
      if( finish_first_arrange && last_str != GetComponent<TextMesh>().text ){
        text = GetComponent<TextMesh>().text;
        last_str = text;
        yield return StartCoroutine( "Operate_Arrange" );      
      }
      yield return null;
    }
  }

  IEnumerator Operate_Arrange(){
    text_meshs = new TextMesh[ max_char ];
    GameObject texts_parent = new GameObject("texts_parent");
    texts_parent.transform.parent = gameObject.transform;
    for( int i = 0 ; i < text_meshs.Length ; i ++ ){
      GameObject obj = Instantiate( prefab_3dText ) as GameObject;
			obj.tag = string.Empty;
      text_meshs[i] = obj.GetComponent<TextMesh>();
      // Each clone copies font, size and style so its measurements match the real mesh.
      text_meshs[i].GetComponent<TextMesh>().font = GetComponent<TextMesh>().font;
      text_meshs[i].GetComponent<TextMesh>().characterSize = GetComponent<TextMesh>().characterSize;
      text_meshs[i].GetComponent<TextMesh>().fontSize = GetComponent<TextMesh>().fontSize;
      text_meshs[i].GetComponent<TextMesh>().fontStyle = GetComponent<TextMesh>().fontStyle;
      text_meshs[i].text = string.Empty;
      obj.transform.parent = texts_parent.transform;
      obj.transform.position = new Vector3 ( 9999f , 9999f , 9999f );
    }
    yield return StartCoroutine( Arrange_3DText( text , text_meshs ) );
    yield return null;
    Destroy( texts_parent );
    GetComponent<TextMesh>().text = out_str;
    yield return null;
    // The collider is removed and added again so its size fits the new text; Destroy takes effect
    // at frame end, hence the yields between steps.
    if ( gameObject.GetComponent<BoxCollider>() != null ) {
      Destroy(gameObject.GetComponent<BoxCollider>());
    }
    yield return null;
    gameObject.AddComponent<BoxCollider>();
    yield return null;
    while (gameObject.collider == null) {
      yield return null;
    }
    // Collider size is local, so it is scaled: size.x 4 at localScale.x 0.5 gives width 2.
    width = gameObject.GetComponent<BoxCollider>().size.x * transform.localScale.x ;
    height = gameObject.GetComponent<BoxCollider>().size.y * transform.localScale.y ;
    finish_first_arrange = true;
  }

    

  IEnumerator Arrange_3DText( string instr , TextMesh[] in_3dtexts ){
    Arrage_3D_Text a3t = new Arrage_3D_Text();

    int circle = 0;
    ArrayList lists = null;
    ArrayList outlist = null;
    while ( true ) {
      if (circle == 0) {
        lists = a3t.divide_sentence(instr);
      } else {
        lists = outlist;
      }
      outlist = a3t.set_enter_sentence(lists, in_3dtexts , target_width );

      // Stops when a pass leaves the line count unchanged: 2 lines becoming 3 forces another pass,
      // and 3 staying 3 ends it.
      if (lists.Count == outlist.Count) {
        out_str = Make_3dText( outlist );
        break;
      }
      circle++;      
      yield return null;
    }

    
  }


  string Make_3dText( ArrayList lists ){
    string rStr= string.Empty;
    for( int i = 0  ; i < lists.Count ; i++ ){
      rStr += ( string ) lists[i];
      // A newline goes only between lines, so "ab" and "cd" join as ab, newline, cd; an empty list
      // returns an empty string.
      if( i != lists.Count - 1 ){
        rStr += '\n';
      }
    }
    return rStr;
  }


  public Vector2 GetSize(){
    return new Vector2( width , height );
  }

  /// <summary>
  /// Wraps whatever is in the text field, so set it before calling.
  /// </summary>
  public void Recalculate(){
    finish_first_arrange = false;
    StartCoroutine( Operate_Arrange() );
  }
}
