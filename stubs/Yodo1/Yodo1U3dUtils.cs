// Stand-in for the SDK's online parameters: each parameter is the environment variable of that name.
using System;

namespace Yodo1.U3d.plugin
{
	/// <summary>
	/// Online parameters. Here the online parameter of a key is the environment variable of that
	/// name; unset, the default.
	/// </summary>
	public static class Yodo1U3dUtils
	{
		/// <summary>
		/// The parameter as a string, or the default when unset.
		/// </summary>
		public static string StringParams(string key, string defaultValue)
		{
			string value = Environment.GetEnvironmentVariable(key);
			return value ?? defaultValue;
		}

		/// <summary>
		/// The parameter as a bool ("true"/"false", any case), or the default when unset or not a bool.
		/// </summary>
		public static bool BoolParams(string key, bool defaultValue)
		{
			string value = Environment.GetEnvironmentVariable(key);
			bool result;
			if (value != null && bool.TryParse(value, out result))
			{
				return result;
			}
			return defaultValue;
		}
	}
}
