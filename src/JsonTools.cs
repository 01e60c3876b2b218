using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

/// <summary>
/// JSON text to and from plain values: objects as Hashtable, arrays as ArrayList, numbers as long
/// (integral) or double, true/false as bool, strings as string, null as null.
/// </summary>
public static class JsonTools
{
	#region [編碼]
	/// <summary>
	/// The value as JSON text. A dictionary (Hashtable) becomes an object, any other list an array.
	/// </summary>
	public static string jsonEncode(object _value)
	{
		using (MemoryStream _stream = new MemoryStream())
		{
			using (Utf8JsonWriter _writer = new Utf8JsonWriter(_stream))
			{
				WriteValue(_writer, _value);
			}
			return Encoding.UTF8.GetString(_stream.ToArray());
		}
	}

	private static void WriteValue(Utf8JsonWriter _writer, object _value)
	{
		if (_value == null)
		{
			_writer.WriteNullValue();
		}
		else if (_value is string)
		{
			_writer.WriteStringValue((string)_value);
		}
		else if (_value is bool)
		{
			_writer.WriteBooleanValue((bool)_value);
		}
		else if (_value is float || _value is double)
		{
			_writer.WriteNumberValue(Convert.ToDouble(_value, CultureInfo.InvariantCulture));
		}
		else if (_value is int || _value is long)
		{
			_writer.WriteNumberValue(Convert.ToInt64(_value, CultureInfo.InvariantCulture));
		}
		else if (_value is IDictionary)
		{
			_writer.WriteStartObject();
			foreach (DictionaryEntry _entry in (IDictionary)_value)
			{
				_writer.WritePropertyName(Convert.ToString(_entry.Key, CultureInfo.InvariantCulture));
				WriteValue(_writer, _entry.Value);
			}
			_writer.WriteEndObject();
		}
		else if (_value is IEnumerable)
		{
			_writer.WriteStartArray();
			foreach (object _item in (IEnumerable)_value)
			{
				WriteValue(_writer, _item);
			}
			_writer.WriteEndArray();
		}
		else
		{
			_writer.WriteStringValue(Convert.ToString(_value, CultureInfo.InvariantCulture));
		}
	}
	#endregion

	#region [解碼]
	/// <summary>
	/// The value the JSON text holds; null when the text is not JSON.
	/// </summary>
	public static object jsonDecode(string _json)
	{
		if (string.IsNullOrEmpty(_json))
		{
			return null;
		}
		try
		{
			using (JsonDocument _document = JsonDocument.Parse(_json))
			{
				return ReadValue(_document.RootElement);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static object ReadValue(JsonElement _element)
	{
		switch (_element.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable _hash = new Hashtable();
				foreach (JsonProperty _property in _element.EnumerateObject())
				{
					_hash[_property.Name] = ReadValue(_property.Value);
				}
				return _hash;
			case JsonValueKind.Array:
				ArrayList _list = new ArrayList();
				foreach (JsonElement _item in _element.EnumerateArray())
				{
					_list.Add(ReadValue(_item));
				}
				return _list;
			case JsonValueKind.String:
				return _element.GetString();
			case JsonValueKind.Number:
				long _long;
				if (_element.TryGetInt64(out _long))
				{
					return _long;
				}
				return _element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
	#endregion
}
