/*
 * Shows a star filled up to a fraction by copying the STAR texture, clearing its rows above that
 * fraction, and assigning the copy through a new material. Each call destroys the previous copy
 * and material first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Star_Manager : MonoBehaviour {
	
	public UITexture tex;
	
	[HideInInspector]
	public Texture2D tex2d;
	[HideInInspector]
	public Texture2D tex2d2;
	
	Material mr;
	
	Color32[] c32;
	
	public void Set_star_percentage(float percentage)
	{
		StartCoroutine(IEnum_Set_star_percentage(percentage));
	}
	
	IEnumerator IEnum_Set_star_percentage(float percentage)
	{
		
		tex2d = Resources.Load("STAR") as Texture2D;
		if(tex2d2 != null) Destroy(tex2d2);
		if(mr != null) Destroy(mr);
		
		tex2d2 = Instantiate(tex2d) as Texture2D;
		
		c32 = tex2d2.GetPixels32();
		int height = tex2d2.height;
		int width = tex2d2.width;
		
		if (percentage > 1f) percentage = 1f;
		
        // Row 0 is the texture's bottom, so with height 100 and 0.3, rows 30 to 99 turn
        // transparent and the lower 30% stays visible.
        for (int y = (int)(height * percentage); y < height; ++y)
        {
        	for (int x = 0; x < width; ++x)
        	{
				c32[(y * width) + x] = new Color32(0,0,0,0);	
			}
		}
		
		tex2d2.SetPixels32(c32);
		tex2d2.Apply();
		
		mr = new Material(Shader.Find("Unlit/Transparent Colored"));
		mr.mainTexture = tex2d2;
		
		tex.material = mr;
		
		yield return null;
		
	}
	
}
