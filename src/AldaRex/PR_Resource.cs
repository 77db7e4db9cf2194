/*
 * Base for the server-backed models: it holds the MongoDB id and timestamps, adds the app
 * credentials to every request body, and wraps PR_Connector's GET and POST with the configured
 * host. Responses are expected as a JSON envelope with "code" and "message"; LoadData returns the
 * message as a Hashtable and LoadDataArray returns it as an ArrayList. Subclasses build a new
 * Hashtable, call AddAppDetails, add their own fields and pass it to Get or Post with a callback.
 */
using System;
using System.Collections;
using AldaRex;
using UnityEngine;

namespace AldaRex
{
    public class PR_Resource
    {
        //==========================================
        //++++++++++++MONGO DATA INFO+++++++++++++++++
        //==========================================

        //mongodb object ID
        public string _id;

        public DateTime created_at;
        public DateTime updated_at;

        /// <summary>
        /// Read from PR_Config.SecretCode when each instance is created, and sent with every
        /// request by AddAppDetails.
        /// </summary>
        public string secret_code = PR_Config.SecretCode;

        //==========================================
        //==========================================


        public PR_Resource()
        {
        }

        public string AppID
        {
            get { return PR_Config.instance.serverConfig.AppID; }
        }

        public string AppKey
        {
            get { return PR_Config.instance.serverConfig.AppKey; }
        }

        /// <summary>
        /// Not used by Get, Post or CheckInternetConnection, which read PR_Config.instance.Host
        /// directly, so overriding it does not change their URLs.
        /// </summary>
        protected virtual string Host()
        {
            return PR_Config.instance.Host; 
        }

        public virtual void SetData(Hashtable data)
        {
            this._id = PR_Utility.ParseString(data, "_id");
            this.created_at = PR_Utility.ParseDate(data, "created_at");
            this.updated_at = PR_Utility.ParseDate(data, "updated_at");
        }

        public static Hashtable LoadData(string strContent, out int statusCode)
        {
            Hashtable wrapper = (Hashtable)MiniJSON.jsonDecode(strContent);

            statusCode = -1;

            if (wrapper != null)
            {
                // Both keys must be present, or statusCode stays -1 and null is returned. The
                // message is returned for any code, so callers must check statusCode themselves.
                if (wrapper.ContainsKey("message") && wrapper.ContainsKey("code"))
                {
                    statusCode = PR_Utility.ParseInt(wrapper, "code");

                    return PR_Utility.ParseHashtable(wrapper, "message");
                }
            }
            return null;
        }

        protected void AddAppDetails(ref Hashtable data)
        {
            // Hashtable.Add throws on a duplicate key, so data must not already hold app_id,
            // app_key or secret_code; every caller here passes a new table.
            data.Add("app_id", this.AppID);
            data.Add("app_key", this.AppKey);
            data.Add("secret_code", this.secret_code);
        }

        public static ArrayList LoadDataArray(string strContent, out int statusCode)
        {
            Hashtable wrapper = (Hashtable)MiniJSON.jsonDecode(strContent);

            statusCode = -1;

            if (wrapper != null)
            {
                if (wrapper.ContainsKey("message") && wrapper.ContainsKey("code"))
                {
                    statusCode = PR_Utility.ParseInt(wrapper, "code");

                    // Unlike LoadData, a code other than 200 returns null while still reporting
                    // that code in statusCode.
                    if (statusCode == 200)
                    {
                        return PR_Utility.ParseArrayList(wrapper, "message");
                    }
                }
            }
            return null;
        }

        public void CheckInternetConnection(System.Func<WWW, int> callbackFunction = null)
        {
            PR_Connector.instance.HttpGetDirect(PR_Config.instance.Host + "/heartbeat", null, callbackFunction);
        }


        protected int callBackDefault(WWW www)
        {
            if (www.error == null)
            {
                if (!PR_Config.bReleaseVersion)
                    Debug.Log(www.text);
            }
            else
            {
                if (!PR_Config.bReleaseVersion)
                    Debug.Log(www.error);
            }
            return 0;
        }

        public static void Get(string relativeUrl, Hashtable data,
            System.Func<WWW, int> callbackFunction = null)
        {
            // relativeUrl is appended to the host as it stands, so it must start with a slash, as
            // in "/player/rankings".
            PR_Connector.instance.HttpGetDirect(PR_Config.instance.Host + relativeUrl, data, callbackFunction);
        }

        public static void Post(string relativeUrl, Hashtable data,
            System.Func<WWW, int> callbackFunction = null)
        {
            PR_Connector.instance.HttpPostDirect(PR_Config.instance.Host + relativeUrl, data, callbackFunction);
        }
    }
}
