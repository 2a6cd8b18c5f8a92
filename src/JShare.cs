/*
 * Shares a file through a static method of an Android activity class, and judges whether it was
 * sent by reading a sent-byte counter from that same class. ShareFile takes a baseline reading
 * first. When the app comes back from a pause, the gain in the counter is compared with min_bytes.
 * If the gain is not enough yet, check_sent keeps sampling the counter in one-second windows. On
 * success, the message named by Success_eventFunc is sent to Success_eventTarget.
 */
using System.Collections;
using UnityEngine;

public class JShare : MonoBehaviour {

	public string fullPath_shareFile;					// 공유할 파일 풀패스
	public int min_bytes;								// 최소 전송량 (바이트) - 전송 성공과 실패 확인용
	public GameObject Success_eventTarget;
	public string Success_eventFunc;

	public static JShare instance;
	private bool Checking;
	private long last_sent_bytes;

	#region public methods
	/// <summary>
	/// 파일을 외부로 공유합니다.
	/// </summary>
	/// <param name="fullPath_shareFile">외부로 공유할 파일.</param>
	public void ShareFile(string fullPath_shareFile)
	{
		JDebug.Log (this, "공유할 파일 패스 - " + fullPath_shareFile);
		Start_check ();
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("noti.dorbebex.CustomUnityPlayerActivity");
		cls_UnityPlayer.CallStatic ("Share_pic", fullPath_shareFile);
	}
	#endregion

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Checking = false;
	}

	void Start_check()
	{
		Checking = true;
		// Ends any polling loop still running from an earlier share before the new baseline is
		// taken.
		StopCoroutine ("check_sent");
		last_sent_bytes = Get_sent_bytes ();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus == false && Checking)
		{
			Checking = false;
			long cur_sent_bytes = Get_sent_bytes ();
			long gaps = cur_sent_bytes - last_sent_bytes;
			// The test is strictly greater, so a gain exactly equal to min_bytes counts as not
			// sent yet and falls through to polling.
			if (gaps > min_bytes)
			{
				successAction ();
			}
			else
			{
				StartCoroutine ("check_sent");
			}
		}
	}

	IEnumerator check_sent()
	{
		int index = 0;
		while(true)
		{
			long traffic1 = Get_sent_bytes ();
			yield return new WaitForSeconds(1.0f);
			long traffic2 = Get_sent_bytes ();

			long gaps = traffic2 - traffic1;
			if (gaps > min_bytes)
			{
				successAction ();
				break;
			}

			// index runs from 0 to 11 before this breaks, so at most 12 one-second windows are
			// sampled.
			if(index > 10)
				break;
			index ++;

			yield return null;
		}
	}

	long Get_sent_bytes()
	{
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("noti.dorbebex.CustomUnityPlayerActivity");
		return cls_UnityPlayer.CallStatic<long> ("Cal_sended_db");
	}

	void successAction()
	{
		Success_eventTarget.SendMessage (Success_eventFunc);
	}
}
