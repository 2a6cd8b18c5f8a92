/*
 * Streams a device camera of the chosen facing into a WebCamTexture shown on the target's
 * material. Init must run before the other calls, and Change_cam flips the facing by running Init
 * again with the stored target before rebinding the texture.
 */
using UnityEngine;

/// <summary>
/// Shows the device camera on a target object's main texture, front or back.
/// </summary>
public class JCam : MonoBehaviour
{
	public static JCam instance;

	WebCamTexture webCamTexture;
	GameObject target;
	bool isFrontCam;

	void Awake()
	{
		instance = this;
	}

	public void Init(bool frontCam, GameObject target)
	{
		this.target = target;
		isFrontCam = frontCam;
		Turn_off_camera();

		WebCamDevice[] devices = WebCamTexture.devices;
		for (int i = 0; i < devices.Length; i++)
		{
			// Each match overwrites the previous one, so the last matching device in the list is
			// used.
			if (devices[i].isFrontFacing == frontCam)
				webCamTexture = new WebCamTexture(devices[i].name);
		}
		JDebug.Log(this, "카메라 - " + webCamTexture.deviceName);
		webCamTexture.Play();
	}

	public void Apply_WebCamTextureToMainTexture()
	{
		target.renderer.material.mainTexture = webCamTexture;
	}

	public void Turn_off_camera()
	{
		if (webCamTexture != null)
			webCamTexture.Stop();
	}

	public void Turn_on()
	{
		webCamTexture.Play();
	}

	public void resume_camera()
	{
		if (!webCamTexture.isPlaying)
			webCamTexture.Play();
	}

	public void Change_cam()
	{
		Init(!isFrontCam, target);
		Apply_WebCamTextureToMainTexture();
	}
}
