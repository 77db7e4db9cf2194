/*
 * Static publish points for app-wide events: listeners attach to the public delegates, and each
 * Fire method invokes its delegate with the given value, doing nothing when no listener is
 * attached.
 */
using System;

namespace AldaRex
{
    public class PR_Events
    {
        public static System.Action<bool> onPlayerRefresh;
        public static System.Action<PR_IAP> onCreditsPurchase;
        public static System.Action<bool> onUserRegistered;
        public static System.Action<bool> onUserPublishedPermission;

        public static void FirePlayerRefresnEvent(bool val)
        {
            // The null check keeps a fire with no subscribers from throwing.
            if (onPlayerRefresh != null)
                onPlayerRefresh(val);
        }

        public static void CreditsPurchaseEvent(PR_IAP val)
        {
            if (onCreditsPurchase != null)
                onCreditsPurchase(val);
        }

        public static void FireUserRegisteredEvent(bool val)
        {
            if (onUserRegistered != null)
                onUserRegistered(val);
        }

        public static void FireUserPublishedPermissionEvent(bool val)
        {
            if (onUserPublishedPermission != null)
                onUserPublishedPermission(val);
        }
    }
}
