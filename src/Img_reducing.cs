/*
 * Shrinks a texture by four in each dimension, keeping for each 4x4 block the last source pixel
 * visited in row order.
 */
using UnityEngine;

public class Img_reducing{

	public Texture2D Reducing(Texture2D in_tex)
	{
	
	 Color[] in_Pixels=  in_tex.GetPixels();
	
	
	  int img_width= in_tex.height;
	  int img_height= in_tex.width;
	 
	  
	  int changed_width= in_tex.height/4;
	  int changed_height= in_tex.width/4;
	  

	  Color[] out_Pixels = new Color[(changed_width*changed_height)];
  
 	 int _height=0;
 	 int _width=0;
  	
  		for(int i=0; i < img_width; i++)
  		{
  		_height = i/4;
   		 for(int j=0; j < img_height; j++)
   		 {
    		_width = j/4;
    		// Rows and columns beyond the last whole block are skipped, so a 10x8 texture becomes
    		// 2x2 and drops two columns.
    		if(_height <changed_width && _width < changed_height)
    		{
     			out_Pixels[_height*changed_height+_width] = in_Pixels[i*img_height+j];
    		}
   		 }
 		}
 		Texture2D out_tex= new Texture2D(changed_height,changed_width);
 		 out_tex.SetPixels(out_Pixels);
 		return out_tex;
		
	
	}
}
