// Stand-in for the AnyThink (TopOn) ad SDK's entry point AnyThinkAds.Api.ATSDKAPI and its listeners: init succeeds at
// once, the SDK-level settings are kept by an ATSDKAPIClient, listener calls are synchronous (no SDK thread here).
using System.Collections.Generic;
using AnyThinkAds.Android;

namespace AnyThinkAds.Api
{
    public interface ATSDKInitListener
    {
        void initSuccess();
    }

    public interface ATGetUserLocationListener
    {
        void didGetUserLocation(int location);
    }

    public class ATSDKAPI
    {
        public const int UNKNOWN = 2;
        public const int kATUserLocationUnknown = 0;
        public const int kATUserLocationInEU = 1;

        internal static readonly ATSDKAPIClient client = new ATSDKAPIClient();

        public static void initSDK(string appId, string appKey, ATSDKInitListener listener) { client.initSDK(appId, appKey, listener); }
        public static void initCustomMap(Dictionary<string, string> customMap) { client.initCustomMap(customMap); }
        public static void setCustomDataForPlacementID(Dictionary<string, string> customData, string placementId) { client.setCustomDataForPlacementID(customData, placementId); }
        public static void setLogDebug(bool isDebug) { client.setLogDebug(isDebug); }
        public static int getGDPRLevel() { return client.getGDPRLevel(); }
        public static bool isEUTraffic() { return client.isEUTraffic(); }
        public static void getUserLocation(ATGetUserLocationListener listener) { client.getUserLocation(listener); }
        public static void showGDPRAuth() { client.showGDPRAuth(); }
    }

    // Ready placements of one ad kind, and the status text checkAdStatus returns.
    internal class ATPlacements
    {
        readonly HashSet<string> ready = new HashSet<string>();
        public void Load(string placementId) { ready.Add(placementId); }
        public bool IsReady(string placementId) { return ready.Contains(placementId); }
        public bool Use(string placementId) { return ready.Remove(placementId); }
        public string Status(string placementId)
        {
            return global::LitJson.JsonMapper.ToJson(new Dictionary<string, object> { { "isLoading", false }, { "isReady", IsReady(placementId) } });
        }
        public static void Shown(string what, string placementId) { System.Console.WriteLine("[AnyThink] " + what + " shown (" + placementId + ")"); }
    }
}
