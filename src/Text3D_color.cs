using UnityEngine;

public class Text3D_color : MonoBehaviour {
	public float		r;
	public float		g;
	public float		b;
	
	// Update is called once per frame
	void Update () {
		GetComponent<TextMesh>().renderer.material.color = new Color(r,g,b);	
	}
}
