/*
 * Fills a pooled leaderboard row from a PR_Score with rank, name, score and a profile picture.
 * When PR_CacheManager already holds the built URL, the cached texture becomes the sprite.
 * Otherwise the placeholder iconImage shows while DownloadPicture fetches the picture and caches
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using AldaRex;

public class LeaderboardItem : PoolObject {
	private string Name;
	private string facebookID;
	private string iconURL;
	private int Score;

	public Sprite				iconImage;
	
	public Image				imgIcon;
	public Text					txtRank;
	public Text					txtName;
	public Text					txtScore;
	
	public void Initialise(int rankIndex, PR_Score score) {
		// rankIndex is zero-based, so index 0 is shown as rank 1.
		txtRank.text = (rankIndex + 1).ToString();
		txtName.text = score.player_name;
		txtScore.text = score.score.ToString();
		
		// Rows with no fb_id show the placeholder, not the picture a pooled row had before.
		if(!string.IsNullOrEmpty(score.fb_id)) {
			string url = string.Format("{0}/{1}/picture?type={2}", PR_Config.instance.pictureHost, score.fb_id, "small");

			// check if it is cached already.
			if (PR_CacheManager.HasCachedImage(url)) {
				Texture2D	tex = PR_CacheManager.GetImageFromCache(url);
				imgIcon.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			} else {
				imgIcon.sprite = iconImage;
				StartCoroutine(DownloadPicture(url));
			}
		} else {
			imgIcon.sprite = iconImage;
		}
	}
	
	
	/// <summary>
	/// Fills the private fields from a Hashtable and builds iconURL from facebookID with the small
	/// picture type.
	/// </summary>
	private void SetData(System.Collections.Hashtable data) {
		Name = PR_Utility.ParseString(data, "Name");
		facebookID = PR_Utility.ParseString(data, "facebookID");
		Score = PR_Utility.ParseInt(data, "Score");
		iconURL = string.Format("http://graph.facebook.com/{0}/picture?type=" + "small", facebookID);
	}
	
	
	IEnumerator DownloadPicture(string url) {
		WWW www = new WWW(url);
		
		yield return www;
		
		// On a failed download the placeholder set by Initialise stays and nothing is cached.
		if (www.error == null && www.texture != null) {
			Texture2D tex = www.texture;
			imgIcon.sprite = Sprite.Create(tex, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f,0.5f));
			
			PR_CacheManager.AddImageToCache(url, www.texture);
		}
	}
}
