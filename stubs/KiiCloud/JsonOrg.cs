// Stand-in for the JsonOrg JSON object that ships with the Kii Cloud SDK: a plain key/value store.
using System;
using System.Collections.Generic;

namespace JsonOrg
{
	public class JsonException : Exception
	{
		public JsonException(string message) : base(message)
		{
		}
	}

	public class JsonObject
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public JsonObject Put(string key, object value)
		{
			_values[key] = value;
			return this;
		}

		internal object Get(string key)
		{
			if (!_values.TryGetValue(key, out object value))
			{
				throw new JsonException("JSONObject[\"" + key + "\"] not found.");
			}
			return value;
		}

		public string GetString(string key)
		{
			return Convert.ToString(Get(key), System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
