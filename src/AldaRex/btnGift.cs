/*
 * Pooled list entry for one PR_Gift. Started hooks the details button to onDetails by name.
 * Initialise stores the gift and shows its title and a "From N credits" price line.
 */
using UnityEngine;

using UnityEngine.UI;

using AldaRex;

namespace AldaRex
{
    public class btnGift : PoolObject
    {
        public FontSelector txtTitle;
        public FontSelector txtPrice;        
        public UI_Button btnDetails;

        PR_Gift gift;

        protected override void Started()
        {
            btnDetails.AddEventListener(gameObject, "onDetails", "onSelectionChanged");
        }
        
        public void Initialise(PR_Gift gift)
        {
            this.gift = gift;
            txtTitle.SetText(gift.title, false);
            txtPrice.SetText(string.Format("From {0} credits", gift.credits), false, ELanguage.None);            
        }

        void onDetails()
        {
            Debug.Log("Gift Clicked");
        }
    }	
}
