// Stand-in for SimpleJson.JsonArray (SimpleJson): a JSON array as a list of values.
using System.Collections.Generic;

namespace SimpleJson
{
    public class JsonArray : List<object>
    {
    }
}
