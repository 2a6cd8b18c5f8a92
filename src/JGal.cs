using UnityEngine;
using System.Collections;
using System.IO;
using System.Linq;

/// <summary>
/// Pages the photos JSave wrote into path_root, newest first. Each photo is "*.jpg" and its
/// thumbnail is the same path without ".jpg"; the temp/ subfolder is not scanned.
/// </summary>
public class JGal : MonoBehaviour
{
	public static JGal instance;

	public string path_root;

	public int total_ImgNo;
	public int imgNo_per_Page;
	public int total_Page;

	public string[] imgs_NowPage = new string[0];
	public string[] thumbs_NowPage = new string[0];

	void Awake()
	{
		instance = this;
		imgNo_per_Page = global_db.pic_per_page_InGallery;
	}

	/// <summary>
	/// Counts all photos and fills the lists of the given page; a page out of range gives empty lists.
	/// </summary>
	public void Scan_NowPage(int page)
	{
		string[] imgs = new string[0];
		if (Directory.Exists(path_root))
		{
			imgs = Directory.GetFiles(path_root, "*.jpg")
				.OrderByDescending(f => File.GetLastWriteTimeUtc(f)).ThenByDescending(f => f).ToArray();
		}

		total_ImgNo = imgs.Length;
		total_Page = Mathf.CeilToInt((float)total_ImgNo / imgNo_per_Page);

		int first = (page - 1) * imgNo_per_Page;
		imgs_NowPage = imgs.Where((f, i) => page >= 1 && i >= first && i < first + imgNo_per_Page).ToArray();
		thumbs_NowPage = imgs_NowPage.Select(f => f.Replace(".jpg", string.Empty)).ToArray();
	}

	public IEnumerator IEnum_ApplyThumbNailToObj(GameObject obj, string path)
	{
		WWW www = new WWW("file:///" + path);
		yield return www;

		if (www.error == null)
			obj.renderer.material.mainTexture = www.texture;
		else
			JDebug.Log(this, "이미지를 읽지 못했습니다. " + path);

		www.Dispose();
	}

	/// <summary>
	/// Deletes the photo and its thumbnail.
	/// </summary>
	public void DeleteGalleryItemFile(string jpgPath)
	{
		File.Delete(jpgPath);
		File.Delete(jpgPath.Replace(".jpg", string.Empty));
		JDebug.Log(this, "삭제 - " + jpgPath);
	}
}
