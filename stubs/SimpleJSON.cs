// Replacement for SimpleJSON, which no registry serves: only the members that AndroidPlayer calls.
// The parsing is handed on to System.Text.Json; Parse gives null for text that isn't JSON.
using System;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		private readonly JsonElement _element;

		internal JSONNode(JsonElement element_)
		{
			_element = element_;
		}

		/// <summary>
		/// A missing key gives an empty node, read as 0 or null.
		/// </summary>
		public JSONNode this[String key_]
		{
			get
			{
				JsonElement child;
				if (_element.ValueKind == JsonValueKind.Object && _element.TryGetProperty(key_, out child))
				{
					return new JSONNode(child);
				}
				return new JSONNode(default(JsonElement));
			}
		}

		public Int32 AsInt
		{
			get
			{
				Int32 value = 0;
				if (_element.ValueKind == JsonValueKind.Number)
				{
					_element.TryGetInt32(out value);
				}
				else if (_element.ValueKind == JsonValueKind.String)
				{
					Int32.TryParse(_element.GetString(), out value);
				}
				return value;
			}
		}

		public static implicit operator String(JSONNode node_)
		{
			switch (node_._element.ValueKind)
			{
				case JsonValueKind.Undefined:
					return null;
				case JsonValueKind.String:
					return node_._element.GetString();
				default:
					return node_._element.GetRawText();
			}
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(String json_)
		{
			try
			{
				using (var document = JsonDocument.Parse(json_))
				{
					return new JSONNode(document.RootElement.Clone());
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}
}
