// Stands in for the Facebook SDK for Unity (namespace Facebook.Unity), a sign-in service: a login
// logs in one local user at once (no network), and share, Graph API calls and logout report
// success at once without error.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IShareResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; set; }

		public string TokenString { get; set; }
		public string UserId { get; set; }
		public DateTime ExpirationTime { get; set; }
		public IEnumerable<string> Permissions { get; set; }
	}

	class Result : ILoginResult, IShareResult, IGraphResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public AccessToken AccessToken { get; set; }
	}

	public static class FB
	{
		public const string LocalUserId = "100000000000001";

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn(permissions, callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn(permissions, callback);
		}

		// Granted permissions add up over logins, as with the real SDK.
		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			List<string> granted = new List<string>();
			if (IsLoggedIn)
				granted.AddRange(AccessToken.CurrentAccessToken.Permissions);
			if (permissions != null)
				granted.AddRange(permissions);
			// Logs in at once with no dialog or network, never giving Cancelled or an Error,
			// unlike the real SDK.
			AccessToken.CurrentAccessToken = new AccessToken
			{
				TokenString = "local-token-" + LocalUserId,
				UserId = LocalUserId,
				ExpirationTime = DateTime.Now.AddDays(60),
				Permissions = granted
			};
			if (callback != null)
				callback(new Result { AccessToken = AccessToken.CurrentAccessToken, RawResult = "{\"user_id\":\"" + LocalUserId + "\"}" });
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// Ignores every argument and reports success at once, where the real SDK opens a share
		/// dialog.
		/// </summary>
		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			if (callback != null)
				callback(new Result { RawResult = "{\"id\":\"" + LocalUserId + "_1\"}" });
		}

		/// <summary>
		/// Query, method and formData are ignored, and every call gets the same fixed id.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			if (callback != null)
				callback(new Result { RawResult = "{\"id\":\"" + LocalUserId + "_1\"}" });
		}
	}
}
