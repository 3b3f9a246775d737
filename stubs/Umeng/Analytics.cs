// Stand-in for the Umeng analytics SDK (Umeng.Analytics): each call prints one line to stdout instead of
// sending it to the Umeng servers.
using System.Collections.Generic;
using System.Linq;

namespace Umeng
{
    public class Analytics
    {
        static bool logEnabled;

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            System.Console.WriteLine("[Umeng] start appKey=" + appKey + " channel=" + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            logEnabled = value;
        }

        public static void Event(string eventId)
        {
            System.Console.WriteLine("[Umeng] " + eventId);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            System.Console.WriteLine("[Umeng] " + eventId + " {" + string.Join(", ", attributes.Select(kv => kv.Key + "=" + kv.Value)) + "}");
        }
    }
}
