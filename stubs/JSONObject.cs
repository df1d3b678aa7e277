// Stand-in for the JSONObject library: the members that RankingManager reads Lobi's answers with.
// System.Text.Json does the parsing.
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	static readonly JsonSerializerOptions printing = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	readonly JsonElement value;

	public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement) { }
	JSONObject(JsonElement value) { this.value = value; }

	public JSONObject GetField(string name) =>
		value.ValueKind == JsonValueKind.Object && value.TryGetProperty(name, out var field) ? new JSONObject(field) : null;

	public string str => value.ValueKind == JsonValueKind.String ? value.GetString() : null;
	public JSONObject this[int index] => new JSONObject(value[index]);
	public int Count => value.GetArrayLength();
	public override string ToString() => JsonSerializer.Serialize(value, printing);
}
