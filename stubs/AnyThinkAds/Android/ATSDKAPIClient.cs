// Stand-in for the AnyThink SDK's Android bridge AnyThinkAds.Android.ATSDKAPIClient: the SDK-level calls that the Java
// side would take; there is no phone, so the GDPR level and the location are unknown and custom data is not kept.
using System.Collections.Generic;
using AnyThinkAds.Api;
using UnityEngine;

namespace AnyThinkAds.Android
{
    public class ATSDKAPIClient
    {
        bool logDebug;

        public void initSDK(string appId, string appKey, ATSDKInitListener listener)
        {
            if (logDebug) Debug.Log("AnyThink initSDK appId=" + appId);
            if (listener != null) listener.initSuccess();
        }

        public void initCustomMap(Dictionary<string, string> map) { }
        public void setCustomDataForPlacementID(Dictionary<string, string> data, string placementId) { }
        public void setLogDebug(bool isDebug) { logDebug = isDebug; }
        public int getGDPRLevel() { return ATSDKAPI.UNKNOWN; }
        public bool isEUTraffic() { return false; }
        public void getUserLocation(ATGetUserLocationListener listener) { if (listener != null) listener.didGetUserLocation(ATSDKAPI.kATUserLocationUnknown); }
        public void showGDPRAuth() { System.Console.WriteLine("[AnyThink] GDPR consent dialog (not on a phone here)"); }
    }
}
