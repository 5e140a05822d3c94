// Stand-in for the SimpleJSON parser: hands the parsing on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json) {
            return new JSONNode(JsonDocument.Parse(json).RootElement);
        }
    }

    public class JSONNode
    {
        readonly JsonElement element;

        internal JSONNode(JsonElement element) {
            this.element = element;
        }

        // A missing key gives null.
        public JSONNode this[string key] {
            // Plain null here, where SimpleJSON returns a lazy node that compares equal to null.
            get { return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out var value) ? new JSONNode(value) : null; }
        }

        public static implicit operator string(JSONNode node) {
            if (node == null) return null;
            return node.element.ValueKind == JsonValueKind.String ? node.element.GetString() : node.element.GetRawText();
        }
    }
}
