// Stand-in for the SimpleJSON library: JSON.Parse gives a JSONNode with node[key], node[index],
// Count and Value (a string; numbers as their text), handing on to Newtonsoft.Json. A missing key
// gives an empty node (Count 0, Value ""), as SimpleJSON does.
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using var reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None };
            return new JSONNode(JToken.ReadFrom(reader));
        }
    }

    public class JSONNode
    {
        readonly JToken m_Token;
        internal JSONNode(JToken token) { m_Token = token; }

        public JSONNode this[string aKey] => new JSONNode(m_Token is JObject o ? o[aKey] : null);

        public JSONNode this[int aIndex] =>
            new JSONNode(m_Token is JArray a && aIndex >= 0 && aIndex < a.Count ? a[aIndex] : null);

        public int Count => m_Token is JContainer c ? c.Count : 0;

        public string Value
        {
            get
            {
                if (!(m_Token is JValue v) || v.Value == null) return "";
                if (v.Value is bool b) return b ? "true" : "false";
                return Convert.ToString(v.Value, CultureInfo.InvariantCulture);
            }
        }

        public override string ToString() => m_Token == null ? "" : m_Token.ToString(Formatting.None);
    }
}
