/*
 * Authenticate, Register and AuthenticateFacebook each build a form table and go through Login.
 * Login adds the app details, stores the callback on this instance and posts to the given path.
 * callBackLogin then reads the reply, saves the user and player tables as JSON on status 200, and
 * passes the code on. The static User property builds a new PR_User from the saved JSON on every
 * read, and LoggedIn is true exactly when that JSON is non-empty.
 */
using System;
using System.Collections;
using Facebook.Unity;
using UnityEngine;

namespace AldaRex
{
	/// <summary>
	/// The online account. A login or registration keeps the user and its player record in
	/// PR_Profile; the callback gets the server's code (200 ok, 401 not authorised, 204 no such
	/// user, 403 wrong password or user exists).
	/// </summary>
	public class PR_User : PR_Resource
	{
		public string name = string.Empty;
		public string email = string.Empty;
		public string profile_picture = string.Empty;
		public int credits;
		public int age;

		/// <summary>
		/// There is one slot per instance. If Login is called a second time on the same instance
		/// before the first reply arrives, the callback is replaced, and both replies then call the
		/// second callback.
		/// </summary>
		Func<int, int> callbackFunction;

		public PR_User()
		{
		}

		public PR_User(Hashtable data)
		{
			SetData(data);
		}

		public static bool LoggedIn
		{
			get { return User != null; }
		}

		public static PR_User User
		{
			get { return string.IsNullOrEmpty(PR_Profile.User) ? null : new PR_User(PR_Profile.User.toHashtable()); }
		}

		public override void SetData(Hashtable data)
		{
			base.SetData(data);
			// The id is nested as _id.$oid. If the _id table is missing, the id comes out empty,
			// because ParseString accepts a null table.
			_id = PR_Utility.ParseString(PR_Utility.ParseHashtable(data, "_id"), "$oid");
			name = PR_Utility.ParseString(data, "name");
			email = PR_Utility.ParseString(data, "email");
			profile_picture = PR_Utility.ParseString(data, "profile_picture");
			credits = PR_Utility.ParseInt(data, "credits");
			age = PR_Utility.ParseInt(data, "age");
		}

		public void Authenticate(string username, string email, string password, Func<int, int> callbackFunction)
		{
			Hashtable data = new Hashtable();
			data.Add("username", username);
			data.Add("email", email);
			data.Add("password", password);
			Login("/user/login", data, callbackFunction);
		}

		public void Register(string name, string username, string email, int age, string phone, string gender,
			string country_code, string profile_picture, string password, Func<int, int> callbackFunction)
		{
			Hashtable data = new Hashtable();
			data.Add("name", name);
			data.Add("username", username);
			data.Add("email", email);
			data.Add("age", age);
			data.Add("phone", phone);
			data.Add("gender", gender);
			data.Add("country_code", country_code);
			data.Add("profile_picture", profile_picture);
			data.Add("password", password);
			Login("/user/register", data, callbackFunction);
		}

		public void AuthenticateFacebook(string fb_id, string access_token, string name, Func<int, int> callbackFunction)
		{
			Hashtable data = new Hashtable();
			data.Add("fb_id", fb_id);
			data.Add("access_token", access_token);
			data.Add("name", name);
			Login("/user/facebook", data, callbackFunction);
		}

		public static void Logout()
		{
			PR_Profile.User = string.Empty;
			PR_Profile.Player = string.Empty;
			PR_Profile.Session = string.Empty;
			PR_Profile.GameSessions = string.Empty;
			FB.LogOut();
		}

		void Login(string relativeUrl, Hashtable data, Func<int, int> callbackFunction)
		{
			AddAppDetails(ref data);
			this.callbackFunction = callbackFunction;
			PR_Resource.Post(relativeUrl, data, callBackLogin);
		}

		int callBackLogin(WWW www)
		{
			int statusCode = -1;
			Hashtable result = (www.error == null) ? LoadData(www.text, out statusCode) : null;

			if (statusCode == 200)
			{
				PR_Profile.User = PR_Utility.ParseHashtable(result, "user").toJson();
				PR_Profile.Player = PR_Utility.ParseHashtable(result, "player").toJson();
			}
			// The callback runs on every outcome, including -1 and non-200 codes, and its return
			// value is passed back to the request.
			return callbackFunction(statusCode);
		}
	}
}
