// Stand-in for SimpleJson.SimpleJson (SimpleJson): parsing and writing handed on to Newtonsoft.Json, values as SimpleJson gives them.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJson
{
    public static class SimpleJson
    {
        public static object DeserializeObject(string json)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return FromToken(JToken.Load(reader));
        }

        public static string SerializeObject(object json)
        {
            return JsonConvert.SerializeObject(json);
        }

        // Objects become JsonObject, arrays JsonArray, integers long, other numbers double, as SimpleJson parses them.
        private static object FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JProperty p in ((JObject)token).Properties()) obj[p.Name] = FromToken(p.Value);
                    return obj;
                case JTokenType.Array:
                    JsonArray arr = new JsonArray();
                    foreach (JToken t in (JArray)token) arr.Add(FromToken(t));
                    return arr;
                case JTokenType.Integer: return token.Value<long>();
                case JTokenType.Float: return token.Value<double>();
                default: return ((JValue)token).Value;
            }
        }
    }
}
