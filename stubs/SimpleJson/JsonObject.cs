// Stand-in for SimpleJson.JsonObject (SimpleJson): a JSON object as a dictionary of name to value.
using System.Collections.Generic;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
    }
}
