// Stand-in for I2 Localization's bundled SimpleJSON (I2.Loc.SimpleJSON; not available here):
// JSONNode.Parse and the string indexer, handing on to System.Text.Json.
using System.Text.Json;

namespace I2.Loc.SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonElement element;
        private JSONNode(JsonElement element) { this.element = element; }

        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument doc = JsonDocument.Parse(aJSON))
                return new JSONNode(doc.RootElement.Clone());
        }

        // A missing key gives null, so its string is null.
        public JSONNode this[string aKey]
        {
            get
            {
                return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out JsonElement child) ? new JSONNode(child) : null;
            }
        }

        public string Value { get { return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText(); } }

        public static implicit operator string(JSONNode d) { return d?.Value; }

        public override string ToString() { return element.GetRawText(); }
    }
}
