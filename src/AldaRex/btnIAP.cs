/*
 * Pooled list entry for one PR_IAP product. Initialise fills the title and description, then picks
 * the price by market: a Myanmar-market config shows price_my followed by MMKs, and any other
 * config shows price_en followed by USD.
 */
using UnityEngine;

using UnityEngine.UI;

using AldaRex;

namespace AldaRex
{
    public class btnIAP : PoolObject
    {
        public FontSelector txtTitle;
        public FontSelector txtDescription;
        public FontSelector txtPrice;
        public UI_Button btnBuy;

        PR_IAP iap;
            
        protected override void Started()
        {
            // onBuy is wired by name, so this string must keep matching the method's name.
            btnBuy.AddEventListener(gameObject, "onBuy", "onSelectionChanged");
        }
        
        public void Initialise(PR_IAP iap)
        {
            this.iap = iap;
            txtTitle.SetText(iap.name, false);
            txtDescription.SetText(iap.description, false);
            if(PR_Config.instance.bMyanmarMarket)
            {
                txtPrice.SetText(iap.price_my + "MMKs", false);
            }
            else
            {
                txtPrice.SetText(iap.price_en + "USD", false);
            }
        }

        void onBuy()
        {
            if (PR_Config.instance.bMyanmarMarket)
            {
            }
        }
    }	
}
