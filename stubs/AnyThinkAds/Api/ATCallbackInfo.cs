// Stand-in for the AnyThink SDK's ATCallbackInfo: the ad event details handed to listeners.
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
        }

        public Dictionary<string, object> toDictionary()
        {
            return new Dictionary<string, object>(info);
        }
    }
}
