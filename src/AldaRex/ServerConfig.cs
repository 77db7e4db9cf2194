/*
 * Serializable settings holders that Unity can show and save through their public fields. They
 * carry server app values with a bonus credit count, a list of in-app purchase item IDs, Facebook
 * app values and Android GCM values, and have no behaviour of their own.
 */
using UnityEngine;

namespace AldaRex
{
[System.Serializable]
public class ServerConfig {

	public  string  AppName="app_name";
	public  string  AppID="1";
	public  string  AppKey="app_key";
	public int BonusCredits=500;
}

[System.Serializable]
public class IAPConfig {

	public  string  []DingaIAPItemIDs;


}



[System.Serializable]
public class FacebookAppConfig {
	
	public  string FB_AppID="fb_app_id";
	public  string FB_AppSecret="fb_app_secret";
	public  string FB_AccessToken="fb_app_acess_token";
	/// <summary>
	/// One string with comma-and-space between entries, not an array.
	/// </summary>
	public  string  Permissions="publish_actions, email, user_friends";

}


[System.Serializable]
public class  AndroidGCMConfig
{
	
	public  string GCM_Sender_Key=string.Empty;
	public  string GCM_API_Key=string.Empty;
	public  string ProjectID=string.Empty;
	public  string Public_Key=string.Empty;
	public  string DeviceTokenAndroid=string.Empty;
	
	
	
}

}
