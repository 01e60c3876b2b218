using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Typed reads from a Hashtable as JSON gives it back (long, double, string, bool). A missing key,
/// a null value or a value that does not convert gives the default.
/// </summary>
public static class HashtableExtension
{
	/// <summary>
	/// The value under _key as an int, or _default.
	/// </summary>
	public static int GetInt(this Hashtable _hash, object _key, int _default)
	{
		return Read(_hash, _key, _default, _value => Convert.ToInt32(_value, CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// The value under _key as a bool, or _default.
	/// </summary>
	public static bool GetBool(this Hashtable _hash, object _key, bool _default)
	{
		return Read(_hash, _key, _default, _value => Convert.ToBoolean(_value, CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// The value under _key as a string, or _default.
	/// </summary>
	public static string GetString(this Hashtable _hash, object _key, string _default)
	{
		return Read(_hash, _key, _default, _value => Convert.ToString(_value, CultureInfo.InvariantCulture));
	}

	private static T Read<T>(Hashtable _hash, object _key, T _default, Func<object, T> _convert)
	{
		object _value = _hash == null || _key == null ? null : _hash[_key];
		if (_value == null)
		{
			return _default;
		}
		try
		{
			return _convert(_value);
		}
		catch (Exception _e) when (_e is FormatException || _e is InvalidCastException || _e is OverflowException)
		{
			return _default;
		}
	}
}
