/*
 * Checks the gallery's file scan over 20 saved photos: pages of 15 newest first, an empty page 0,
 * and deleting a photo together with its thumbnail.
 */
using System.IO;
using System.Linq;
using Xunit;

public class GalleryFilesTests
{
	[Fact]
	public void PagesTheSavedPhotosNewestFirstAndDeletesAPhotoWithItsThumbnail()
	{
		string data = Play.Start();
		string root = Path.Combine(data, global_db.Save_Folder_Name);
		for (int i = 0; i < 20; i++) Play.Photo(root, "mm" + i, 100 - i);
		// The photo in the temp subfolder is left out, as the total of 20 shows.
		Play.Photo(Path.Combine(root, "temp"), "1", 0);

		Play.Do("click 0_manager onclick_to_gallery", "wait 2");
		JGal gal = JGal.instance;
		Assert.Equal(20, gal.total_ImgNo);
		Assert.Equal(2, gal.total_Page);
		Assert.Equal(15, gal.imgs_NowPage.Length);
		Assert.Equal(Path.Combine(root, "mm19.jpg"), gal.imgs_NowPage[0]);
		Assert.Equal(Path.Combine(root, "mm19"), gal.thumbs_NowPage[0]);

		gal.Scan_NowPage(2);
		Assert.Equal(new[] { "mm4", "mm3", "mm2", "mm1", "mm0" }, gal.thumbs_NowPage.Select(Path.GetFileName));
		gal.Scan_NowPage(0);
		Assert.Empty(gal.imgs_NowPage);

		gal.DeleteGalleryItemFile(Path.Combine(root, "mm3.jpg"));
		Assert.False(File.Exists(Path.Combine(root, "mm3.jpg")));
		Assert.False(File.Exists(Path.Combine(root, "mm3")));
		gal.Scan_NowPage(2);
		Assert.Equal(19, gal.total_ImgNo);
		// Page 2 keeps the 4 photos left after mm3.
		Assert.Equal(4, gal.imgs_NowPage.Length);
	}
}
