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
		object _value = Find(_hash, _key);
		if (_value == null)
		{
			return _default;
		}
		try
		{
			return Convert.ToInt32(_value, CultureInfo.InvariantCulture);
		}
		catch (Exception _e) when (_e is FormatException || _e is InvalidCastException || _e is OverflowException)
		{
			return _default;
		}
	}

	/// <summary>
	/// The value under _key as a bool, or _default.
	/// </summary>
	public static bool GetBool(this Hashtable _hash, object _key, bool _default)
	{
		object _value = Find(_hash, _key);
		if (_value == null)
		{
			return _default;
		}
		try
		{
			return Convert.ToBoolean(_value, CultureInfo.InvariantCulture);
		}
		catch (Exception _e) when (_e is FormatException || _e is InvalidCastException || _e is OverflowException)
		{
			return _default;
		}
	}

	/// <summary>
	/// The value under _key as a string, or _default.
	/// </summary>
	public static string GetString(this Hashtable _hash, object _key, string _default)
	{
		object _value = Find(_hash, _key);
		if (_value == null)
		{
			return _default;
		}
		return Convert.ToString(_value, CultureInfo.InvariantCulture);
	}

	private static object Find(Hashtable _hash, object _key)
	{
		if (_hash == null || _key == null || !_hash.ContainsKey(_key))
		{
			return null;
		}
		return _hash[_key];
	}
}
