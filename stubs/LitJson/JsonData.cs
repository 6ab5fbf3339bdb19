// Stand-in for LitJson.JsonData (LitJson): a parsed JSON value read by key, as an int or as text.
using System;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JsonData
    {
        private readonly JToken _token;

        private JsonData(JToken token) { _token = token; }

        internal static JsonData From(JToken token)
        {
            return token == null || token.Type == JTokenType.Null ? null : new JsonData(token);
        }

        public JsonData this[string key]
        {
            get
            {
                JObject obj = _token as JObject;
                if (obj == null) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
                return From(obj[key]);
            }
        }

        public bool HasKey(string key)
        {
            JObject obj = _token as JObject;
            return obj != null && obj.ContainsKey(key);
        }

        public static explicit operator int(JsonData data)
        {
            if (data._token.Type != JTokenType.Integer) throw new InvalidCastException("Instance of JsonData doesn't hold an int");
            return data._token.Value<int>();
        }

        public override string ToString()
        {
            switch (_token.Type)
            {
                case JTokenType.Object: return "JsonData object";
                case JTokenType.Array: return "JsonData array";
                default: return Convert.ToString(((JValue)_token).Value, CultureInfo.InvariantCulture);
            }
        }
    }
}
