// Stand-in for the AnyThink SDK's ATCallbackInfo: the ad event details handed to listeners, with the custom data
// set through ATSDKAPI.initCustomMap / setCustomDataForPlacementID passed back under "custom_rule".
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo
    {
        readonly Dictionary<string, object> info = new Dictionary<string, object>();

        internal ATCallbackInfo(string placementId, string format)
        {
            info["adunit_id"] = placementId;
            info["adunit_format"] = format;
            Dictionary<string, string> custom = ATSDKAPI.client.CustomData(placementId);
            if (custom.Count > 0) info["custom_rule"] = custom;
        }

        public Dictionary<string, object> toDictionary()
        {
            return new Dictionary<string, object>(info);
        }
    }
}
