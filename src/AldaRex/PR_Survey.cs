/*
 * Posts a free-text survey answer to /survey/new with the app details and the sender's name and
 * id, built the same way as feedback. When PR_User.User is missing, or its _id is empty, both
 * sender fields go out as "n/a". When the caller passes no callback, the reply is logged outside
 * release builds.
 */
using System.Collections;
using AldaRex;
using UnityEngine;

namespace AldaRex
{
    public class PR_Survey : PR_Resource
    {
        //==========================================
        //==========================================
        public string message;
        //==========================================
        //==========================================

        public PR_Survey()
        {
        }

        public PR_Survey(Hashtable data)
        {
            this.SetData(data);
        }

        public void SetData(Hashtable data)
        {
            this.message = PR_Utility.ParseString(data, "message");
        }

        public void PostSurvey(string message, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);

            data.Add("message", message);
            // Only _id decides both fields; a user whose _id is empty but whose name is set still
            // sends "n/a" as the name.
            if (PR_User.User != null)
            {
                if (string.IsNullOrEmpty(PR_User.User._id))
                {
                    data.Add("player_name", "n/a");
                }
                else
                {
                    data.Add("player_name", PR_User.User.name);
                }
                if (string.IsNullOrEmpty(PR_User.User._id))
                {
                    data.Add("player_id", "n/a");
                }
                else
                {
                    data.Add("player_id", PR_User.User._id);
                }
            }
            else
            {
                data.Add("player_name", "n/a");
                data.Add("player_id", "n/a");
            }

            if (callbackFunction == null)
            {
                PR_Resource.Post("/survey/new", data, callBackDefault);
            }
            else
            {
                PR_Resource.Post("/survey/new", data, callbackFunction);
            }
            
        }

        int callBackDefault(WWW www)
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
            // Returns 0 in both branches; the value exists to fit the System.Func<WWW, int>
            // callback type.
            return 0;
        }
    }
}
