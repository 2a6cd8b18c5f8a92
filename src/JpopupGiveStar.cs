/*
 * Reward popup that shows a message for the reward type and flies that many stars into the user's
 * total. IEnum_show sets the text, waits for layout, places one star and shows the count. OK or
 * Escape starts MoveStars, which launches the stars one by one. Each star lands in DestroyStar 1.2
 * seconds after launch and adds one star to the user; the last one to land runs the closing step
 * for the type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JpopupGiveStar : Jpopup {
	public enum Type
	{
		TimeGift,				// 시간 보상
		ShareGift,				// 공유 보상
		JoinGift,				// 가입 보상
		RankingGift,			// 랭킹 보상
		BuyStar,				// 별 구입
		JoinAndUpload			// 가입 보상 + 등록
	}
	public Type type;

	public TextMesh text3d_title;
	public TextMesh text3d_msg;
	public GameObject prefab_star;
	public GameObject prefab_particle;
	/// <summary>
	/// Sized to starCount, and filled one slot ahead of the launch in MoveStars.
	/// </summary>
	private GameObject[] star_objs;

	public UILabel lb_star_count;
	public UILabel lb_x;

	private int starCount;									// 몇개의 별을 출력할 지
	/// <summary>
	/// Counts stars still in flight; when it reaches zero in DestroyStar, the popup ends.
	/// </summary>
	private int starCount_toLand;

	public JLangObj jlang_conglaturation;
	public JLangObj jlang_timeGift_msg;
	public JLangObj jlang_shareGift_msg;
	public JLangObj jlang_joinGift_msg;
	public JLangObj jlang_rankingGift_msg;
	public JLangObj jlang_buyStar_msg;
	public JLangObj jlang_thank_joinAndUpload_msg;

	#region public methods

	public void Show(Type type, int starCount)
	{
		this.starCount = starCount;
		isBusy = true;
		StartCoroutine (IEnum_show(type, starCount));
	}

	private IEnumerator IEnum_show(Type type, int starCount)
	{
		Text3D_Arranger_Auto text3dArrange = this.text3d_msg.GetComponent<Text3D_Arranger_Auto> ();
		this.text3d_title.text = jlang_conglaturation.GetString();
		switch (type) {
		case Type.TimeGift:
			text3dArrange.text = jlang_timeGift_msg.GetString();
			break;
		case Type.ShareGift:
			text3dArrange.text = jlang_shareGift_msg.GetString();
			break;
		case Type.JoinGift:
			text3dArrange.text = jlang_joinGift_msg.GetString();
			break;
		case Type.RankingGift:
			text3dArrange.text = jlang_rankingGift_msg.GetString();
			break;
		case Type.BuyStar:
			text3dArrange.text = jlang_buyStar_msg.GetString();
			break;
		case Type.JoinAndUpload:
			text3dArrange.text = jlang_thank_joinAndUpload_msg.GetString();
			break;
		}
		text3dArrange.Recalculate ();
		while (text3dArrange.finish_first_arrange == false)
		{
			yield return null;
		}
		this.type = type;
		this.starCount_toLand = starCount;

		this.lb_star_count.enabled = true;
		this.lb_x.enabled = true;
		
		star_objs = new GameObject[starCount];
		this.starCount = starCount;

		// Only the first star is made here, so starCount must be at least 1.
		star_objs [0] = Instantiate (prefab_star) as GameObject;
		star_objs [0].transform.parent = this.transform;
		star_objs [0].transform.localPosition = new Vector3 (-70, -12, -60);
		star_objs [0].transform.localScale = Vector3.one * 40;
		star_objs [0].animation.Play ("rotateY");
		
		lb_star_count.text = starCount.ToString();
 
		JAni.instance.PopUI (this.gameObject, new Vector3 (0, 0, -200));


		this.transform.localPosition = new Vector3 (0,0,-200);
		this.transform.localScale = Vector3.one;
		JAni.instance.PopUI (this.gameObject, new Vector3 (0, 0, -200));
		
		StartMonitoringInput ();
	}

	IEnumerator DummyCoroutineForStopRequestCoroutines()
	{
		yield return new WaitForSeconds(1f);
	}

	void OnClick_Ok()
	{
		if (!isBusy) {
			StartCoroutine (MoveStars ());
		}
	}

	public override void OnEscPressed()
	{
		if (!isBusy) {
			StartCoroutine (MoveStars ());
		}
	}

	IEnumerator MoveStars()
	{
		// Stays set after the loop, so further clicks and Escape presses are ignored until the
		// popup is gone.
		isBusy = true;

		int starCount_left = starCount;

		for (int i=0; i<starCount; i++) 
		{
			// The next star is made at the start spot before the current one leaves, so one star
			// always waits there until the last has gone.
			if(i+1 < starCount)
			{
				star_objs[i+1] = Instantiate(prefab_star) as GameObject;
				star_objs[i+1].transform.parent = this.transform;
				star_objs[i+1].transform.localPosition = new Vector3 (-70, -12, -60);
				star_objs[i+1].transform.localScale = Vector3.one * 40;
				star_objs[i+1].animation.Play ("rotateY");
			}
			star_objs[i].animation.Play("starMove");
			
			StartCoroutine(DestroyStar(star_objs[i]));

			starCount_left --;
			lb_star_count.text = starCount_left.ToString();
			if(starCount_left <= 0)
			{
				this.lb_star_count.enabled = false;
				this.lb_x.enabled = false;
			}
			
			// Launches are spread over about one second: 5 stars leave 0.2 seconds apart.
			yield return new WaitForSeconds(1f/starCount);
		}
	}
	
	IEnumerator DestroyStar(GameObject obj)
	{
		yield return new WaitForSeconds (1.2f);
		// Stars are credited one at a time as they land, not when the popup opens.
		user.GetStars (1);
		GameObject particle = Instantiate(prefab_particle, obj.transform.position, Quaternion.identity) as GameObject;
		Destroy (obj);
		starCount_toLand --;

		if (starCount_toLand <= 0) {
			switch (type) {
			case Type.TimeGift:
				// Once all stars have landed, the gift countdown restarts from the current time.
				user.StartCountDownForGift (System.DateTime.Now, user.durationForGiftInSec);
				Hide ();
				break;
			case Type.ShareGift:
				Hide ();
				break;
			case Type.JoinGift:
				Hide ();
				break;
			case Type.RankingGift:
				// This case does not hide the popup; it saves the scene and loads the ranking half
				// a second later.
				user.previousScene = Application.loadedLevelName;
				yield return new WaitForSeconds(0.5f);
				Application.LoadLevelAsync ("4_Rank");
				break;
			case Type.BuyStar:
				Hide ();
				break;
			case Type.JoinAndUpload:
				Hide();
				// The upload after joining goes to whichever scene's manager is loaded; in any
				// other scene only a message is printed.
				switch(Application.loadedLevelName)
				{
				case "2_Pic":
					SceneManager_mainJ manager1 = GameObject.Find("0_manager").GetComponent<SceneManager_mainJ>();
					manager1.currentMirror.UploadImg_toRanking(this.user.userId);
					break;
				case "3_Gallery":
					SceneManager_gallery manager2 = GameObject.Find("0_manager").GetComponent<SceneManager_gallery>();
					manager2.UploadGalleryItem();
					break;
				default:
					print("정의되지 않은 씬입니다.");
					break;
				}
				break;
			}
		}
		// The particle is removed a second after the star lands.
		yield return new WaitForSeconds (1f);
		Destroy (particle);
	}
	#endregion
}
