// Stand-in for json-lib (net.sf.json.JSONObject): a JSON object read with Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace net.sf.json
{
    public class JSONObject : java.lang.Object
    {
        private readonly JObject json;

        private JSONObject(JObject json)
        {
            this.json = json;
        }

        public static JSONObject fromObject(object value)
        {
            if (value is JSONObject o)
                return o;
            try
            {
                // Other values are parsed from their ToString text, unlike json-lib, which reads
                // maps and beans by their properties and turns null into its null object.
                return new JSONObject(JObject.Parse(value?.ToString() ?? "{}"));
            }
            catch (Newtonsoft.Json.JsonException e)
            {
                throw new JSONException("A JSONObject text must begin with '{': " + e.Message);
            }
        }

        // Accepts true/false and the strings "true"/"false", as json-lib does.
        public bool getBoolean(string key)
        {
            JToken token = json[key];
            if (token != null && (token.Type == JTokenType.Boolean || token.Type == JTokenType.String))
            {
                string text = token.ToString();
                if (text.Equals("true", System.StringComparison.OrdinalIgnoreCase)) return true;
                if (text.Equals("false", System.StringComparison.OrdinalIgnoreCase)) return false;
            }
            throw new JSONException("JSONObject[\"" + key + "\"] is not a Boolean.");
        }

        public override string toString() => json.ToString(Newtonsoft.Json.Formatting.None);
    }

    public class JSONException : java.lang.RuntimeException
    {
        public JSONException(string message) : base(message) { }
    }
}
