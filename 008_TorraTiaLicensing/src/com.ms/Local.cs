using System;
using System.Globalization;
using TorraTia.Licensing;

namespace com.ms
{
	/// <summary>
	/// Localised texts of the licensing library, looked up by resource key.
	/// </summary>
	internal static class Local
	{
		/// <summary>
		/// The text stored under the key, formatted with the arguments; the key itself when no text
		/// is stored under it.
		/// </summary>
		public static string FormatString(string key, params object[] args)
		{
			string text = Resources.ResourceManager.GetString(key, Resources.Culture) ?? key;
			return args.Length == 0 ? text : String.Format(CultureInfo.CurrentCulture, text, args);
		}
	}
}
