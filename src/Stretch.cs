using UnityEngine;


public class Stretch : MonoBehaviour {

	public int width_ratio;
	public int height_ratio;
	
	public UICamera uicamera;

	public void Start() {
		stretch();
	}

	public void Update() {
		// Recomputed every frame so a resize or rotation is followed.
		stretch();
	}

	private void stretch() {
		int width = Screen.width; // ex) 960
		int height = Screen.height; //how tall this device is in pixels
		
		// Width expected at the reference ratio: 480:854 at height 1708 gives 960, and a screen
		// 1080 wide then gets x scale 1.125.
		double ratio_test = (double)width_ratio*height/height_ratio; // 표준비율에서 width값을 가짐 ex) 960 = 480*height(1708)/854
		float ratio_float = (float)(width/ratio_test);

		uicamera.transform.localScale = new Vector3(ratio_float, 1,1);
	}
}
