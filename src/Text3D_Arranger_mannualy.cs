/*
 * Wraps this object's TextMesh text to target_width, but only once a caller starts the public
 * Start_Arrange coroutine. After waiting one frame, that coroutine checks text and target_width
 * every frame and rebuilds when either changes. A rebuild creates max_char hidden TextMesh copies
 * with matching font settings, repeats line breaking through Arrage_3D_Text until the line count
 * stops growing, writes the result, and replaces the BoxCollider. Width and height are then taken
 * from the collider size scaled by the local scale.
 */
using UnityEngine;
using System.Collections;

public class Text3D_Arranger_mannualy : MonoBehaviour
{
	public GameObject	prefab_3dText;
	public	int max_char;
	
	public string		text;
	public float		target_width;
	public	float		width;
	public	float		height;
	
	private	TextMesh[]	text_meshs;
	private string		out_str;
	private string		last_str;
	private float		last_width;
	
	public	IEnumerator	Start_Arrange ()
	{
		// Waits one frame before the first check, so the caller's setup in the same frame is in
		// place first.
		yield return null;
		
		last_str = string.Empty;
		// Empty and zero as the last values force the first pass to rebuild unless text is empty
		// and target_width is zero.
		last_width = 0;
		while(true)
		{
			if (last_str == text && last_width == target_width)
			{
				yield return null;
			}
			else
			{
				last_str = text;
				last_width = target_width;
				text_meshs 		= new TextMesh[max_char];
				
				// The measuring copies sit under one temporary parent, so destroying the parent
				// removes all max_char of them.
				GameObject	texts_parent = new GameObject("texts_parent");
				texts_parent.transform.parent		= gameObject.transform;
				for (int i = 0; i < text_meshs.Length; i++)
				{
					GameObject obj		= Instantiate(prefab_3dText) as GameObject;
					obj.tag				= string.Empty;
					text_meshs[i]		= obj.GetComponent<TextMesh>();
					text_meshs[i].GetComponent<TextMesh>().font 		= GetComponent<TextMesh>().font;
					text_meshs[i].GetComponent<TextMesh>().fontSize 	= GetComponent<TextMesh>().fontSize;
					text_meshs[i].GetComponent<TextMesh>().characterSize = GetComponent<TextMesh>().characterSize;
					text_meshs[i].GetComponent<TextMesh>().fontStyle 	= GetComponent<TextMesh>().fontStyle;
					text_meshs[i].text	= "";
					obj.transform.parent			= texts_parent.transform;
					// The copies are placed at 9999 on every axis, far from the scene origin.
					obj.transform.position			= new Vector3(9999,9999,9999);
				}
				
				// Blocks until line breaking is complete, possibly several frames later.
				yield return StartCoroutine(Arrange_3DText(text, text_meshs));
				
				yield return null;
				
				Destroy(texts_parent);
				GetComponent<TextMesh>().text = out_str;

				yield return null;
				// The destroy and add happen on different frames because Destroy is deferred to
				// the end of the frame; the new BoxCollider fits the updated mesh.
				if (gameObject.GetComponent<BoxCollider>() != null)
					Destroy(gameObject.GetComponent<BoxCollider>());		
				
				yield return null;
				gameObject.AddComponent<BoxCollider>();
				
				yield return null;
				// Example: a collider 3 units tall at local y scale 2 gives a height of 6.
				width	= gameObject.GetComponent<BoxCollider>().size.x * transform.localScale.x;
				height	= gameObject.GetComponent<BoxCollider>().size.y * transform.localScale.y;
			}
		}
	}

	private IEnumerator		Arrange_3DText(string instr, TextMesh	[] in_3dtexts) {
		
		// 메쉬를 뽑아낸다.
		Arrage_3D_Text a3t		= new Arrage_3D_Text();
		int			circle 		= 0;
		ArrayList 	lists		= null;
		ArrayList	outlist		= null;
		while(true)
		{
			if (circle == 0)
				lists = a3t.divide_sentence(instr);
			else
				lists = outlist;

			// Later passes work on the previous output. The loop ends when input and output line
			// counts match: 1 line to 2, then 2 to 2, ends after two passes.
			outlist = a3t.set_enter_sentence(lists, in_3dtexts, target_width);

			if (lists.Count == outlist.Count)
			{
				out_str = Make_3dText(outlist);
				break;
			}
			
			circle++;
				
			yield return null;
		}
	}
	
	/// <summary>
	/// Joins lines with single newlines and no trailing one; an empty list returns an empty string.
	/// </summary>
	private	string	Make_3dText(ArrayList lists) {
	string	return_str = string.Empty;
		for(int i = 0; i < lists.Count; i++)
		{
		return_str += (string)lists[i];
			if (i != lists.Count - 1)
				return_str += "\n";
		}
		
	return return_str;
	}
}
