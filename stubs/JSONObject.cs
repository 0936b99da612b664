// Stand-in for the JSONObject script (namespace org.json): reads a JSON text through System.Text.Json.
using System.Text.Json;

namespace org.json
{
	public class JSONObject
	{
		private readonly JsonElement m_element;

		public JSONObject(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
				m_element = document.RootElement.Clone();
		}

		private JSONObject(JsonElement element)
		{
			m_element = element;
		}

		public string str { get { return m_element.ValueKind == JsonValueKind.String ? m_element.GetString() : null; } }

		public JSONObject GetField(string name)
		{
			JsonElement field;
			if (m_element.ValueKind == JsonValueKind.Object && m_element.TryGetProperty(name, out field))
				return new JSONObject(field);
			return null;
		}
	}
}
