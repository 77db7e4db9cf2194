/*
 * Holds the game's settings: per-scene values set on a single PR_Config component, and static
 * flags used across the codebase. Other code reaches the component through the lazily found
 * `instance` singleton. The class also makes and persists a generic user id, makes random
 * engagement ids, and picks the platform label and the API host from inspector flags. Start sets
 * the frame rate and passes values from the sub-config objects to the native wrapper.
 */
using UnityEngine;
using System;
using System.Linq;

namespace AldaRex {
  /// <summary>
  /// Serializable so Unity can show and save it as a field of PR_Config; inspector values replace
  /// these defaults.
  /// </summary>
  [Serializable]
  public class CampaignConfig {
    public string ID = "campaign_id";
    public string Key = "campaign_key";
    public string Secret = "campaign_secret";
  }
  /*
	 * Config storage to get and set works.
	 * Currently use for various configs
	 * 
	 * 
	 */
  public class PR_Config : MonoBehaviour {

    private static PR_Config s_Instance;

    public bool bLocalHost;
    public string localHost = "http://192.168.0.100:4567";
    public string pictureHost = "http://graph.facebook.com";
    public bool bMyanmarMarket;
    public bool bAmazon;

    public static string AndroidPublicKey = string.Empty;

    /// <summary>
    /// With the default true, Log and the cache manager's debug output stay silent until this is
    /// set to false.
    /// </summary>
    public static bool bReleaseVersion = true;

    public static readonly string SecretCode = "SECRET_CODE_PLACEHOLDER";

    private static string prefGenericUserId = "generics_user_id";

    public static bool EnablePush = true;
    public static bool IAP_TestMode = false;
    public static bool Ads_TestMode = false;

    public static string GCMSenderID = string.Empty;

    public static string FBAppID = string.Empty;
    public static string permissions = "email";
    public static string permissionsPublish = "publish_actions";
    public static string Results = string.Empty;

    public static string Port = "80";
    // unsecured
    public static string SecurePort = "443";
    // secured

    private static string scheme = "http://";
    public static string Scheme { get { return scheme; } }
    // unsecured
    private static string secureScheme = "https://";
    public static string SecureScheme { get { return secureScheme; } }
    // secured

    /*
     *  Call like this : 
     *  PR_Config.instance.BundleID 
     */
    public string locale = "my";
    public string BundleID = "com.Taldedex.EscapeFromDesolo";

    public ServerConfig serverConfig;
    public CampaignConfig campaignConfig;
    public IAPConfig iapConfig;
    public FacebookAppConfig facebookAppConfig;
    public AndroidGCMConfig androidGCMConfig;

    /// <summary>
    /// Searches the scene on first access and caches the result. It returns null and logs a warning
    /// if no component exists.
    /// </summary>
    public static PR_Config instance {
      get {
        if ( s_Instance == null ) {
          s_Instance = FindObjectOfType( typeof( PR_Config ) ) as PR_Config;
          if ( s_Instance == null )
            Debug.LogWarning( "Could not locate an PR_Config object. \n You have to have exactly one PR_Config in the scene." );
        }
        return s_Instance;
      }
    }

    void OnApplicationQuit () {
      // Clearing the cached reference forces the next access to search the scene again.
      s_Instance = null;
    }

    public static string GenericUserID {
      get {
        // An empty stored value means no id has been made yet, so one is generated and saved.
        if ( BaseProfile.GetStringValue( prefGenericUserId ) == string.Empty ) {
          // The 34 characters are the uppercase letters except O, plus the digits 1 to 9.
          string _chars = "ABCDEFGHIJKLMNPQRSTUVWXYZ123456789";
          var random = new System.Random();
          // Repeat gives 12 copies of the alphabet, and one random character is taken from each,
          // making a 12-character id.
          var result = new string(
              Enumerable.Repeat( _chars, 12 )
                        .Select( s => s[random.Next( s.Length )] )
                        .ToArray() );

          BaseProfile.SetStringValue( prefGenericUserId, result );
          return result;
        } else
          return BaseProfile.GetStringValue( prefGenericUserId );
      }

      set {
        BaseProfile.SetStringValue( prefGenericUserId, value );
      }
    }

    // One generator for every call: generators made in the same clock tick give the same ids.
    private static System.Random uniqueRandom = new System.Random();

    // This only use for storing engagement ids (20 digits)
    public static string GenerateUniqueID () {
      // The 60 characters are uppercase letters except O, all lowercase letters, and the digits 1
      // to 9.
      string _chars = "ABCDEFGHIJKLMNPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz123456789";
      var result = new string(
          Enumerable.Repeat( _chars, 20 )
                    .Select( s => s[uniqueRandom.Next( s.Length )] )
                    .ToArray() );

      return result;
    }

    /*
     *  Logging method
     */
    public static void Log ( string message ) {
      if ( bReleaseVersion == false )
        Debug.Log( message );
    }

    /* 
     *  Facebook secret for access token.
     *  Some Facebook API's still need the token like things
     */
    public static string FBAccessToken { get; set; }

    public string PlatformType {
      get {
        // The Myanmar flag wins when both flags are set; with neither set, the Play Store label is
        // used.
        if ( bMyanmarMarket ) {
          return "android_mm";
        } else if (bAmazon){
          return "android_amazon";
        } else {
          return "android_playstore";
        }
      }
    }

    /*
     *  For local testing
     */
    public string Host {
      get {
        // The localHost field is used only when bLocalHost is ticked; otherwise the fixed live
        // host is returned.
        if ( bLocalHost ) {
          return localHost; // local
        }
        return "http://api.gamebackend.example"; // live
      }
    }

    /// <summary>
    /// androidGCMConfig and serverConfig must be assigned in the inspector, because Start reads
    /// from both.
    /// </summary>
    void Start () {
      // Set the fps to 60fps
      Application.targetFrameRate = 60;

      // Initialise on wrapper side
      PR_NativeWrapper.Initialise(androidGCMConfig.ProjectID, serverConfig.AppName);
    }
  }
}
