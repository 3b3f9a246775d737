// Stand-in for the LitJson copy bundled in the AnyThink SDK (AnyThinkAds.ThirdParty.LitJson): hands on to the real LitJson.
namespace AnyThinkAds.ThirdParty.LitJson
{
    public class JsonMapper
    {
        public static string ToJson(object obj)
        {
            return global::LitJson.JsonMapper.ToJson(obj);
        }
    }
}
