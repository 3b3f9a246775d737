// Stand-in for the AnyThink SDK's Android bridge AnyThinkAds.Android.ATSDKAPIClient: keeps the SDK-level settings
// (log flag, GDPR level, custom data) that the Java side would hold; there is no phone, so location is unknown.
using System.Collections.Generic;
using AnyThinkAds.Api;
using UnityEngine;

namespace AnyThinkAds.Android
{
    public class ATSDKAPIClient
    {
        bool logDebug;
        int gdprLevel = ATSDKAPI.UNKNOWN;
        Dictionary<string, string> customMap = new Dictionary<string, string>();
        readonly Dictionary<string, Dictionary<string, string>> placementData = new Dictionary<string, Dictionary<string, string>>();

        public void initSDK(string appId, string appKey, ATSDKInitListener listener)
        {
            if (logDebug) Debug.Log("AnyThink initSDK appId=" + appId);
            if (listener != null) listener.initSuccess();
        }

        public void initCustomMap(Dictionary<string, string> map) { customMap = new Dictionary<string, string>(map); }
        public void setCustomDataForPlacementID(Dictionary<string, string> data, string placementId) { placementData[placementId] = new Dictionary<string, string>(data); }
        public void setLogDebug(bool isDebug) { logDebug = isDebug; }
        public int getGDPRLevel() { return gdprLevel; }
        public bool isEUTraffic() { return false; }
        public void getUserLocation(ATGetUserLocationListener listener) { if (listener != null) listener.didGetUserLocation(ATSDKAPI.kATUserLocationUnknown); }
        public void showGDPRAuth() { System.Console.WriteLine("[AnyThink] GDPR consent dialog (not on a phone here)"); }

        // The global custom map overlaid with the placement's own data.
        internal Dictionary<string, string> CustomData(string placementId)
        {
            Dictionary<string, string> result = new Dictionary<string, string>(customMap);
            if (placementData.TryGetValue(placementId, out Dictionary<string, string> data))
            {
                foreach (KeyValuePair<string, string> kv in data) result[kv.Key] = kv.Value;
            }
            return result;
        }
    }
}
