/*
 * One row of the ranking list. It holds labels, a face texture, and user and image ids set by the
 * list builder. At start it loads its image through JCache, and it handles voting and enlarging. A
 * vote first checks the local user record before calling the ranking service, updates the shown
 * count on success, and then saves the user record.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class Item_rank_manager : MonoBehaviour {
	public UISprite sprite_flag;
	public UISprite sprite_bg;
	public UITexture tex_face;

	/// <summary>
	/// Assigned by the list builder right after instantiation, before Start uses it for the image
	/// load.
	/// </summary>
	public string id; // already setted
	public string img_id; // already setted
	public UIButton btn_enlarge;
	public UILabel label_nickName;
	public UILabel label_voteNum;
    public JLangObj jlang_sentence_failure;
    public JLangObj jlang_msg_canNotVoteSelf;
    public JLangObj jlang_msg_canNotVoteForDayLimit;

    private User user;

    public Texture2D texture2d; 
	// Use this for initialization
	IEnumerator Start() {
        user = GameObject.Find("0_user").GetComponent<User>(); // fetching user info

		yield return null;

        yield return StartCoroutine(JCache.instance.IEnum_LoadSave_Img(tex_face, id, img_id, true));
				// texture2d copies JCache's shared field, so it has to be read right after this
				// row's own load finishes.
				tex_face.depth ++ ;
				texture2d = JCache.instance.texture2d;
	}
	
	/// <summary>
	/// The vote proceeds only if the target differs from the user and at least one vote credit
	/// remains. Each success spends one credit and adds one to the label, so "41" becomes "42".
	/// SaveUserInfo runs on every path.
	/// </summary>
	public IEnumerator Onclick_vote(){

        // 내가 자신을 투표하는지 먼저 체크
        if (user.userId != id)
        {
            // 오늘(day) 하루에 투표가능한 비디오를 보고 왔는가
            if (user.count_forEnableVote >= 1)
            {
                yield return StartCoroutine(JRanking.instance.IEnum_voting(id));
                if (JRanking.instance.has_vote_success) // voting complete
                {
                    user.count_forEnableVote--;
                    // The label must hold plain digits, since it is parsed back into the count.
                    int vote_num = System.Convert.ToInt32(label_voteNum.text);
                    vote_num++;
                    label_voteNum.text = vote_num.ToString();
                }
            }
            else
            {
                // alert can not vote for day limit
                JUI.instance.ShowAlert(jlang_sentence_failure.GetString(), jlang_msg_canNotVoteForDayLimit.GetString(), () =>
                {                
                });
            }
        }
        else
        {
            // alert can not vote for self
            JUI.instance.ShowAlert(jlang_sentence_failure.GetString(), jlang_msg_canNotVoteSelf.GetString(), () =>
            {
            });
        }

        user.SaveUserInfo();
	}
	
	private void Onclick_Enlarge(){
		GameObject sm = GameObject.Find("1_SceneManager_Ranking").gameObject;
		
		// Hands this row and its ids to the scene manager found by name.
		sm.GetComponent< SceneManager_Ranking>().Set_Enlarge_Mode( this.gameObject , this.id, this.img_id );
		
	}
}
