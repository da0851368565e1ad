/*
 * Holds one AppsFlyer event as a name plus a single key/value pair, with the value defaulting to
 * "1". ToJson writes the three fields under fixed keys with LitJson.
 */
namespace RENLABEX.SDK
{
    using LitJson;
    public class CSDKAppsFlyerInfo
    {
        public string strEventName = "";
        public string strEventValuesKey = "";
        public string strEventValuesValue = "1";
        public string ToJson()
        {
            JsonData jd = new JsonData();
            jd["eventName"] = strEventName;
            jd["eventValuesKey"] = strEventValuesKey;
            jd["eventValuesValue"] = strEventValuesValue;
            return jd.ToJson();
        }
    }
}
