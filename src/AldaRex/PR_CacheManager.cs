/*
 * Keeps a file cache under Application.persistentDataPath for downloaded images, arbitrary data
 * blobs and pending engagement-tracking records. Images and data are stored under a name built
 * from UrlShortener.Decode of the url, plus ".jpg" or ".data". Engagement records are appended as
 * text lines to one shared file. When a connectivity check succeeds, CallBackCheckInternet reads
 * those lines back and empties the file. Install tracking is kept on PR_Profile.InstallCaches
 * until CallBackInstallSync marks the install as synced. Both tracking paths store whatever
 * strCachedCollection holds, so callers must set that field before calling them.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using System.Collections;

namespace AldaRex
{
	public class PR_CacheManager {

		/// <summary>
		/// Holds the pending JSON record that CacheEngagementTracking and CacheInstallTracking
		/// store.
		/// </summary>
		public static string strCachedCollection;

		private Hashtable profileCacheMap;
		private int scale = 1;

		/// <summary>
		/// Path of the shared engagement file; the methods that use it rebuild the path before each
		/// use.
		/// </summary>
		private static string fileName = GetApplicationPath() + "/engagements-caches.data";

		public static void ClearData()
		{
			// Truncates rather than deletes, so the file still exists and IsFileExist keeps
			// returning true for it.
			File.WriteAllText(fileName, string.Empty);
		}

		// Method to store the json string to a data file. From here we can then read back
		// and post it when the internet is back
		public static void CacheEngagementTracking()
		{
			fileName = GetApplicationPath() + "/engagements-caches.data";

			if(!PR_Config.bReleaseVersion) Debug.Log ("Caching data to file : " + fileName);
			
			using (FileStream fs = new FileStream (fileName, FileMode.Append, FileAccess.Write))
			{
				using (StreamWriter w = new StreamWriter(fs))
				{
					// Each call adds one line ending in a comma, so every line holds one record
					// followed by its separator.
					w.WriteLine(strCachedCollection + ",");
					w.Close ();
				}
			}
		}

		public static void CacheInstallTracking()
		{
			PR_Profile.InstallCaches = strCachedCollection;
		}

		public static void SyncAllAnalytics()
		{
		}

		public static void AddImageToCache ( string url, Texture2D texture ) {

			SaveTextureToFile (texture, url);

		}

		private static Texture2D ScaleTexture(Texture2D source,int targetWidth,int targetHeight) {
			Texture2D result=new Texture2D(targetWidth,targetHeight,source.format,true);
			Color[] rpixels=result.GetPixels(0);
			// The two factors cancel to 1/targetWidth, so each column step is one target pixel in
			// normalised coordinates.
			float incX=(1f/source.width)*((float)source.width/targetWidth);
			float incY=(1f/source.height)*((float)source.height/targetHeight);
			// The column is px % targetWidth and the row is floor(px / targetWidth). For example,
			// with targetWidth 4 and targetHeight 4, px = 6 gives column 2 and row 1, which
			// samples u = 0.5 and v = 0.25.
			for(int px=0; px<rpixels.Length; px++)
				rpixels[px] = source.GetPixelBilinear(incX*((float)px%targetWidth),
				                                      incY*Mathf.Floor(px/targetWidth));
			result.SetPixels(rpixels,0);
			result.Apply();
			return result;}


		/**
		 * Check if an image file for the url provided exists in the cache
		 * return true if found or false if not found
		 * */
		public static bool HasCachedImage(string url) {

			url = UrlShortener.Decode(url) + ".jpg";
			string file = GetApplicationPath()+"/"+url;

			if (IsFileExist (file)) {
				FileInfo fInfo = new FileInfo(file);
				// A file of 1000 bytes or less does not count as a usable image. It is deleted
				// here, so a later save can replace it.
				if (fInfo.Length > 1000) {
					return true;
				} else {
					fInfo.Delete ();
				}
			}


			return false;
		}

		public static bool ClearCachedImages() {

		
			DirectoryInfo dir = new DirectoryInfo (GetApplicationPath());
			// Only .jpg files directly in the persistent data folder are removed; the .data files
			// and the engagement file stay.
			FileInfo[] info = dir.GetFiles ("*.jpg");

			foreach (FileInfo f in info) {
				f.Delete ();
			}

			return false;
		}

		public static bool DestroyCachedImage(string url) {

			// HasCachedImage may already delete an undersized file. In that case nothing else is
			// deleted here.
			if (HasCachedImage (url)) {
				string filename = UrlShortener.Decode(url) + ".jpg";
				string path = GetApplicationPath()+"/"+filename;

				// remove from image from cache
				File.Delete(path);

			}

			return false;
		}

		/**
		 * Load the cached image file for the url provided
		 * Function returns the texture else
		 * return null
		 * */
		public static Texture2D GetImageFromCache(string url) {			


			url = UrlShortener.Decode(url) + ".jpg";
			string file = GetApplicationPath()+"/"+url;

			Texture2D tex = null;

			if(!PR_Config.bReleaseVersion) Debug.Log ("Getting image from cache : " + file);
			
			if(IsFileExist(file))
			{
				byte[] dataByte = null;
				
				dataByte=System.IO.File.ReadAllBytes(file);
				// LoadImage resizes the texture to the decoded image, so the 0 by 0 size is only a
				// placeholder.
				tex = new Texture2D(0, 0, TextureFormat.RGB24, false);
				tex.LoadImage(dataByte);
			} else {
				if(!PR_Config.bReleaseVersion) Debug.Log ("Requested file not existed : " + file);
			}

			// Returns null when no cached file exists.
			return tex;
		}

		public static void SaveTextureToFile( Texture2D texture, string url) {

				url = UrlShortener.Decode(url) + ".jpg";

				//Convert to a jpg file
				byte[] bytes = texture.EncodeToJPG();
	
				if(!PR_Config.bReleaseVersion) Debug.Log ("Saving to file : " + GetApplicationPath () + "/" + url);
	
				//Write to System file
				System.IO.File.WriteAllBytes(GetApplicationPath()+"/"+url, bytes);
		}

		/// <summary>
		/// Unlike the .data overload, the caller picks the extension and the content is written as
		/// raw bytes.
		/// </summary>
		public static void SaveDataToFile(string url, string extension, byte[] bytes) {
			
			url = UrlShortener.Decode(url) + extension;
			
			if(!PR_Config.bReleaseVersion) Debug.Log ("Saving to file : " + GetApplicationPath () + "/" + url);
			
			//Write to System file
			System.IO.File.WriteAllBytes(GetApplicationPath()+"/"+url, bytes);
		}

		public static bool HasDataExist(string url) {
			url = UrlShortener.Decode(url) + ".data";
			string file = GetApplicationPath()+"/"+url;

			if (IsFileExist (file)) {
				return true;
			}

			return false;
		}

		public static void SaveDataToFile(string url, string data) {


			// This uses the same naming as HasDataExist and LoadDataFromFile, so they all find
			// this file.
			url = UrlShortener.Decode(url) + ".data";

			System.IO.File.WriteAllText(GetApplicationPath()+"/"+url, data);
		}

		public static string LoadDataFromFile(string url) {


			url = UrlShortener.Decode(url) + ".data";
			string file = GetApplicationPath()+"/"+url;

			if (IsFileExist (file)) {

				return System.IO.File.ReadAllText (file, System.Text.Encoding.UTF8);
			} else {
				if(!PR_Config.bReleaseVersion) Debug.Log ("Requested file not existed : " + file);
			}

			// A missing file and an empty file both give an empty string.
			return string.Empty;
		}

		// Callback for checking connection
		// If got connection then we read the cached data
		// Then will clear the cache file
		private static int CallBackCheckInternet(WWW www)
		{
			if(www.error == null)
			{
							
				fileName = GetApplicationPath() + "/engagements-caches.data";

				if(!IsFileExist(fileName))
				{
					Debug.Log ("File doesn't exist for syncing the data.");
					return 0;
				}

				Debug.Log ("Trying to read the file : " + fileName);

				string line;
				
				StreamReader reader = new StreamReader (fileName);
				
				while(( line = reader.ReadLine()) != null) 
				{
					// Remove last character
					string json = line.Remove(line.Length-1, 1);
					
					if(!string.IsNullOrEmpty(json))
					{
						Hashtable ht = (Hashtable)MiniJSON.jsonDecode (json);
					}
					else 	
					{
						Debug.Log ("Cache parsing error");
						continue;
					}
				}
				
				reader.Close();
				
				// The file is emptied only after every line has been read, and only when the
				// request had no error.
				File.WriteAllText(fileName, string.Empty);
			} else {
					Debug.Log (www.error);
			}


			return 0;
		}

		// Callback for sync the install event
		private static int CallBackInstallSync(WWW www)
		{
			if(www.error == null)
			{
				// A repeated success after the install is recorded changes nothing.
				if(!PR_Profile.Installed)
				{
					PR_Config.Log ("Install synced");
					PR_Profile.Installed = true;
					PR_Profile.InstallCaches = string.Empty;
				}
			} else {
				Debug.Log (www.error);
			}

			return 0;
		}

		public static bool IsFileExist(string filePath)
		{
			return File.Exists(filePath);
		}

		public static string GetApplicationPath()
		{
			return Application.persistentDataPath;
		}
	}
}
