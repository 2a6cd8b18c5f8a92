/*
 * Presentation helpers: iTween camera fades, switching click input on the main camera and the UI
 * camera, typewriter and pop-in effects for labels and objects, and moves scaled by rs. The
 * IEnumerator methods are coroutines that only run when started with StartCoroutine, and they wait
 * their delay before acting.
 */
using UnityEngine;
using System.Collections;

public class Jui_temp : MonoBehaviour {

	public float rs;
	public UICamera uiCamera;

	public ClickCheck input;
        
    public Texture2D cameraTexture;

    public void FadeInInit(float delay)  {
        // Adds a full-screen fade overlay with the given texture at depth 200, then fades it from
        // opaque to clear over delay seconds.
        iTween.CameraFadeAdd( cameraTexture , 200 );
        iTween.CameraFadeFrom( 1 , delay );
    }

	/// <summary>
	/// Alpha 0 clears the overlay and 1 covers the screen.
	/// </summary>
	public void FadeIn(float delay)	{
		iTween.CameraFadeTo(0, delay);
	}

	public void FadeOut(float delay) {
		iTween.CameraFadeTo(1, delay);
	}

	public void MainCamInput(bool enable) {
		input.enabled = enable;
	}

	public IEnumerator UiCameraInput(bool inputEnable, float delay)  {
		yield return new WaitForSeconds(delay);
		
		uiCamera.useMouse      = inputEnable;
		uiCamera.useTouch      = inputEnable;
		uiCamera.useKeyboard   = inputEnable;
		uiCamera.useController = inputEnable;
	}

	public IEnumerator TypeWrite(UILabel target , string message , float delay) {
		// The label stays hidden while its text is set, so nothing shows before the delay ends.
		target.enabled = false;
		target.text = message;
		
		yield return new WaitForSeconds(delay);
		
		target.enabled = true;
		target.gameObject.AddComponent<TypewriterEffect>();
		target.gameObject.GetComponent<TypewriterEffect>().charsPerSecond = 20;
	}

	// 이동연출
	public void MoveFrom(GameObject target, Vector3 path, float time, float delay , EaseType easeType)  {
		// The object starts offset by path * rs from its current position and moves back to it.
		target.MoveFrom( target.transform.position + path * rs , time , delay , easeType);
	}

	public void MoveAdd(GameObject target, Vector3 path, float time, float delay , EaseType easeType)  {
		target.MoveAdd( path * rs , time , delay , easeType);
	}

	// 이동방향 기준이 UI 이미지가 아닌 Background Image일 때 사용하는 함수 (UI Image 하위 개체를 해당 Background Image의 하위 개체로 정의함 : 확대 크기가 다를 때 쓰면 좋음)
	public static void MoveFromTo(Transform root, GameObject target, Vector3 fr, Vector3 to, float time, float delay , EaseType easeType)  {
		// fr and to are local to root: they are scaled only by root's x scale and offset by its
		// position. Example: fr (1,0,0), scale 2 and root at (5,0,0) give (7,0,0).
		target.transform.position = fr * root.localScale.x + root.position;

		Vector3[] path = new Vector3[2];

		path[0] = fr * root.localScale.x + root.position;
		path[1] = to * root.localScale.x + root.position;
		
		target.MoveTo( path , time , delay , easeType);
	}

	// Pop 연출
	public IEnumerator PopObject(GameObject target , float fr , float to , float delay)  {
		// UI Image 잠시 숨기기
		target.SetActiveRecursively(false);

		yield return new WaitForSeconds(delay);

		// UI Image 다시 보여주기
		target.SetActiveRecursively(true);

		// Snaps to scale fr, then grows by to - fr over one second; for example, fr 0.5 and to 1
		// add 0.5.
		target.gameObject.transform.localScale = new Vector3(fr , fr , 1);
		target.gameObject.ScaleAdd(new Vector3(to - fr , to - fr , 0) , 1 , 0);
	}

	public IEnumerator PopMessage(UILabel target , float fr , float to , string msg , float delay)  {
		target.enabled = false;
		
		yield return new WaitForSeconds(delay);

		target.enabled = true;
		target.text = msg;

		target.gameObject.transform.localScale = new Vector3(fr , fr , 1);
		target.gameObject.ScaleAdd(new Vector3(to - fr , to - fr , 0) , 1 , 0);
	}

	public static IEnumerator TypeWriteLabel(UILabel label, string text)  {
		print(text);

		label.gameObject.active = false;
		label.text = text;

		yield return new WaitForSeconds(0.1f);

		label.gameObject.AddComponent<TypewriterEffect>();
		label.gameObject.active = true;
	}
}
