/*
 * Carries one in-app purchase product: its display text, per-store product ids, two price strings,
 * the credits it grants and a request code, filled from a server Hashtable by SetData. It does not
 * derive from PR_Resource and makes no requests itself; PR_Events.CreditsPurchaseEvent passes
 * instances of it to listeners.
 */
using AldaRex;

using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_IAP
    {
        //==========================================
        //==========================================
        public string name = string.Empty;
        public string description = string.Empty;
        public string type = string.Empty;
        public string appstore_id = string.Empty;
        public string playstore_id = string.Empty;
        public string dingastore_id = string.Empty;
        /// <summary>
        /// These price defaults hold only for objects built with the parameterless constructor;
        /// SetData overwrites both with whatever it parses.
        /// </summary>
        public string price_en = "0.99";
        public string price_my = "1000";
        public int credits;
        public int request_code;
        //==========================================
        //==========================================

        public PR_IAP()
        {
        }


        public PR_IAP(Hashtable data)
        {
            this.SetData(data);
        }

        public void SetData(Hashtable data)
        {
            this.name = PR_Utility.ParseString(data, "name");
            this.description = PR_Utility.ParseString(data, "description");
            this.type = PR_Utility.ParseString(data, "type");
            this.appstore_id = PR_Utility.ParseString(data, "appstore_id");
            this.playstore_id = PR_Utility.ParseString(data, "playstore_id");
            this.dingastore_id = PR_Utility.ParseString(data, "dingastore_id");
            this.price_en = PR_Utility.ParseString(data, "price_en");
            this.price_my = PR_Utility.ParseString(data, "price_my");
            this.credits = PR_Utility.ParseInt(data, "credits");
            this.request_code = PR_Utility.ParseInt(data, "request_code");
        }
    }
}
