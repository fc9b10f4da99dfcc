namespace TorraTia.Licensing.Properties
{
	/// <summary>
	/// Settings of the licensing library. AuthenticationServerURL, when set, is the licence server
	/// asked to authenticate keys instead of the address in the product's parameters.
	/// </summary>
	internal sealed class Settings : System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[System.Configuration.ApplicationScopedSetting()]
		[System.Configuration.DefaultSettingValue("http://127.0.0.1:8731/authenticationService.asmx")]
		public string AuthenticationServerURL
		{
			get { return (string)this["AuthenticationServerURL"]; }
		}
	}
}
