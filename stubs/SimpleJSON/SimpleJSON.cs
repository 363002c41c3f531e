// Stand-in for the SimpleJSON library: the node API the scripts read server answers with; System.Text.Json does the parsing.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		// Blank text gives null; malformed JSON throws System.Text.Json.JsonException.
		public static JSONNode Parse(string text)
		{
			if (string.IsNullOrWhiteSpace(text)) return null;
			using (JsonDocument doc = JsonDocument.Parse(text)) return JSONNode.From(doc.RootElement);
		}
	}

	// A node of a parsed document. A missing key or index (and a JSON null) gives a node that equals null and whose Value is "".
	public abstract class JSONNode
	{
		internal static readonly JSONNode Missing = new JSONMissing();

		public virtual JSONNode this[string key] => Missing;
		public virtual JSONNode this[int index] => Missing;
		public virtual int Count => 0;
		// Strings unquoted, numbers and booleans as written; objects and arrays have no value ("").
		public virtual string Value => "";

		public double AsDouble => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
		public float AsFloat => (float)AsDouble;
		public int AsInt => (int)AsDouble;

		public static implicit operator string(JSONNode n) => n is null ? null : n.Value;
		public static implicit operator int(JSONNode n) => n is null ? 0 : n.AsInt;

		static bool IsNull(object o) => o is null || o is JSONMissing;
		public static bool operator ==(JSONNode a, object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(JSONNode a, object b) => !(a == b);

		internal static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return new JSONObject(e);
				case JsonValueKind.Array: return new JSONArray(e);
				case JsonValueKind.String: return new JSONLeaf(e.GetString());
				case JsonValueKind.Null: return Missing;
				default: return new JSONLeaf(e.GetRawText());
			}
		}
	}

	public class JSONObject : JSONNode
	{
		readonly List<KeyValuePair<string, JSONNode>> members = new List<KeyValuePair<string, JSONNode>>();

		internal JSONObject(JsonElement e)
		{
			foreach (JsonProperty p in e.EnumerateObject()) members.Add(new KeyValuePair<string, JSONNode>(p.Name, From(p.Value)));
		}

		public override JSONNode this[string key]
		{
			get
			{
				for (int i = members.Count - 1; i >= 0; i--) if (members[i].Key == key) return members[i].Value;
				return Missing;
			}
		}
		// The n-th member's value in document order.
		public override JSONNode this[int index] => index >= 0 && index < members.Count ? members[index].Value : Missing;
		public override int Count => members.Count;
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> items = new List<JSONNode>();

		internal JSONArray(JsonElement e)
		{
			foreach (JsonElement item in e.EnumerateArray()) items.Add(From(item));
		}

		public override JSONNode this[int index] => index >= 0 && index < items.Count ? items[index] : Missing;
		public override int Count => items.Count;
	}

	// A string, number or boolean.
	sealed class JSONLeaf : JSONNode
	{
		readonly string value;
		internal JSONLeaf(string value) { this.value = value; }
		public override string Value => value;
	}

	sealed class JSONMissing : JSONNode
	{
	}
}
