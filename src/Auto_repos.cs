/*
 * Calls Reposition every frame on this object's UIGrid so its children stay arranged.
 */
using UnityEngine;

public class Auto_repos : MonoBehaviour {

    private UIGrid now_grid;

 void Start()
 {
   now_grid = GetComponent<UIGrid>();
   

    }
 void Update()
 {

   now_grid.Reposition();
 }
}
