// Stand-in for the SimpleJSON library: the parsing is handed on to System.Text.Json.
// A missing key or index gives an empty node (Count 0, Value "", AsInt 0).
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON {

	public class JSONNode {
		readonly JsonElement element;

		JSONNode(JsonElement element) { this.element = element; }

		public static JSONNode Parse(string json) {
			using (JsonDocument document = JsonDocument.Parse(json))
				return new JSONNode(document.RootElement.Clone());
		}

		public JSONNode this[string key] {
			get { return new JSONNode(element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement value) ? value : default(JsonElement)); }
		}

		public JSONNode this[int index] {
			get { return new JSONNode(index >= 0 && index < Count && element.ValueKind == JsonValueKind.Array ? element[index] : default(JsonElement)); }
		}

		public int Count {
			get {
				if (element.ValueKind == JsonValueKind.Array)
					return element.GetArrayLength();
				return element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;
			}
		}

		public string Value {
			get {
				if (element.ValueKind == JsonValueKind.String)
					return element.GetString();
				return element.ValueKind == JsonValueKind.Number || element.ValueKind == JsonValueKind.True || element.ValueKind == JsonValueKind.False ? element.GetRawText() : "";
			}
		}

		public int AsInt { get { return (int)AsFloat; } }

		public float AsFloat { get { return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0; } }

		public static implicit operator string(JSONNode node) { return node == null ? null : node.Value; }
	}
}
