/*
 * Holds static values read across the game: point and star amounts, recharge settings, page sizes,
 * server script addresses, the save folder name and the JPEG quality. Because they are static
 * fields rather than constants, other code can change them at run time.
 */
using UnityEngine;

public class global_db{

    public static int share_point =3;
    public static int ranking_point =3;
    public static int first_stars=10;
    public static int recharge_period=1000;
    public static int recharge_Star_num=1;
    
    public static int rows_per_page_InRank=10;
    public static int pic_per_page_InGallery=15;
     
     public static string login_php="http://ranking.example/mm/do_login.php?method=custom";
     public static string join_php="http://ranking.example/mm/do_join.php";
     public static string  upload_img_php="http://ranking.example/mm/upload_user_image.php";
     
     public static string get_ranks_php ="http://ranking.example/mm/get_user_rank_list.php";
     public static string vote_php = "http://ranking.example/mm/do_vote.php";
     
   
     public static string Save_Folder_Name="MonsterMirror";
     
     public static float Jpeg_Quality=75f;  // between 1~100
    
}
