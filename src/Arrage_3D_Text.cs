/*
 * Splits text into lines and wraps each line to a width, using a row of TextMesh objects to
 * measure it. divide_sentence cuts at newline characters, and its list feeds set_enter_sentence.
 * That method writes each growing prefix of each line into consecutive meshes, gives each mesh a
 * fresh BoxCollider and reads the collider widths back.
 */
using UnityEngine;
using System.Collections;

public class Arrage_3D_Text : MonoBehaviour {

  /// <summary>
  /// Returns the pieces between newlines in order, so "ab\n\ncd" gives "ab", "", "cd". A trailing
  /// newline adds no final empty piece, because the emptied string ends the loop.
  /// </summary>
  public ArrayList divide_sentence(string instr)
  {
        ArrayList return_Linstr = new ArrayList();
    
        while(true)
        {
           if(instr == string.Empty)
                {
                     break;
                }
            int index = instr.IndexOf("\n");
             if(index != -1)
              {
                     print(instr+ "   index:"+index+"");
                    if(index==0)
                    {
                          return_Linstr.Add(string.Empty);
                    }


                    else
                    {
                           string first_sentence =  instr.Substring(0,index);
                           return_Linstr.Add(first_sentence);
                    }


                    try{
                    instr = instr.Substring(index+1);
                    }

                    catch(System.Exception)
                    {

                           print("outing");
                           break;
                    }
              }

              else
              {
                    return_Linstr.Add(instr);
                    break;
              }

       
              }

        return return_Linstr;
  }

  /// <summary>
  /// Needs at least as many meshes as there are characters in strList, since each character of each
  /// line takes one mesh.
  /// </summary>
  public ArrayList set_enter_sentence(ArrayList  strList,TextMesh[] in_3dtexts,float width)
  {
    ArrayList separated_index = new ArrayList();
    
    // Next free mesh, never reset between lines. For "ab", "", "c" the meshes hold "a", "ab", "c"
    // and separated_index becomes 0,1,-1,-1,2,2.
    int text_index=0;
    for(int i=0 ; i < strList.Count ; i++)
    {
      string sentence = (string) strList[i];
        
        
        
      // Blank lines record the pair (-1, -1) so every line adds exactly two entries to
      // separated_index.
      if(sentence.Length ==0)
      {
        
        separated_index.Add(-1);
        separated_index.Add(-1);
      }
      
        for(int j=0; j < sentence.Length;j++)
        {
            if(j==0)
            {
                 separated_index.Add(text_index);
            }

            if(j==sentence.Length-1)
            {
                separated_index.Add(text_index);
            }
            
            in_3dtexts[text_index].text =  sentence.Substring(0, j+1);
           
           
           if(in_3dtexts[text_index].gameObject.GetComponent<BoxCollider>()!= null)
           {
                  GameObject.DestroyImmediate(in_3dtexts[text_index].gameObject.GetComponent<BoxCollider>());
           }


           text_index++;   
        }

    

    }
    // Colliders are added only after every text is set, so each new BoxCollider takes the bounds
    // of its mesh's prefix.
    for(int z=0; z < text_index;z++)
    {
     in_3dtexts[z].gameObject.AddComponent<BoxCollider>();
    }

      ArrayList temp_strList = new ArrayList();


    

    for(int k=0; k < separated_index.Count; k+=2)
    {
            bool detect_more_than_width = false;
          if((int)separated_index[k+1] == -1 && (int)separated_index[k] == -1)
          {
                   temp_strList.Add(string.Empty);
          }
      else{
          // Walks from the full line back toward its first character. Setting l far below any
          // index ends the walk at the first case that fits.
          for(int l = (int)separated_index[k+1];l >=(int)separated_index[k]; l--)
          {
            
            Vector3 size = in_3dtexts[l].gameObject.GetComponent<BoxCollider>().size; 
            
            if( l== (int)separated_index[k+1] && size.x <=width )
            {
             
              temp_strList.Add(in_3dtexts[l].text);
             
              l = -99999;
            }
            else
            {

                if(size.x > width)
                {
                 
                      detect_more_than_width = true;
                 

              
                }

                
                 // After a too-wide prefix, the first prefix that fits becomes one piece and the
                 // rest of the full line becomes another. If every prefix is too wide, nothing is
                 // added for that line.
                 if(size.x <=width && detect_more_than_width == true)
                {
                   string pre_sentence = in_3dtexts[l].text;
                   
                       temp_strList.Add(in_3dtexts[l].text);
                       temp_strList.Add(in_3dtexts[(int)separated_index[k+1]].text.Substring(pre_sentence.Length));
                       l = -99999;
                }
            
            }
          }
          }
    }
    
    return temp_strList;
    
  }


}
