using System;
using System.Collections;
using UnityEngine;

namespace AldaRex
{
	/// <summary>
	/// Sends the game server requests: GET with the data as query string, POST as a form. The
	/// callback gets the finished WWW (error null on success). Made on first use if the scene has
	/// none, and kept across scenes.
	/// </summary>
	public class PR_Connector : MonoBehaviour
	{
		#region Singleton
		static PR_Connector s_Instance = null;

		public static PR_Connector instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = FindObjectOfType(typeof(PR_Connector)) as PR_Connector;
					if (s_Instance == null)
					{
						GameObject obj = new GameObject("PR_Connector");
						DontDestroyOnLoad(obj);
						s_Instance = obj.AddComponent(typeof(PR_Connector)) as PR_Connector;
					}
				}
				return s_Instance;
			}
		}

		void OnApplicationQuit()
		{
			s_Instance = null;
		}
		#endregion

		public void HttpGetDirect(string url, Hashtable data, Func<WWW, int> callbackFunction)
		{
			string query = string.Empty;
			if (data != null)
			{
				foreach (DictionaryEntry entry in data)
					query += (query.Length == 0 ? "?" : "&") + Uri.EscapeDataString(entry.Key.ToString()) + "=" + Uri.EscapeDataString(Convert.ToString(entry.Value));
			}
			StartCoroutine(Request(new WWW(url + query), callbackFunction));
		}

		public void HttpPostDirect(string url, Hashtable data, Func<WWW, int> callbackFunction)
		{
			WWWForm form = new WWWForm();
			if (data != null)
			{
				foreach (DictionaryEntry entry in data)
					form.AddField(entry.Key.ToString(), Convert.ToString(entry.Value));
			}
			StartCoroutine(Request(new WWW(url, form), callbackFunction));
		}

		IEnumerator Request(WWW www, Func<WWW, int> callbackFunction)
		{
			yield return www;

			if (callbackFunction != null)
				callbackFunction(www);
		}
	}
}
