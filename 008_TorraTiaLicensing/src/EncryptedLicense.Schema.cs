namespace TorraTia.Licensing
{
	public partial class EncryptedLicense
	{
		/// <summary>Resource key of the message for too many authentications.</summary>
		public const string ERR_MAX_AUTHENTICATIONS = "ERR_MAX_AUTHENTICATIONS";

		/// <summary>
		/// Names of the licence-parameter XML: root, sections and attributes.
		/// </summary>
		public static class LicenseParametersSchema
		{
			public const string SchemaURI = "";
			public const string NamespaceDeclaration = " TorraTia.Licensing license parameters ";
			public const string Root = "AuthenticatedLicenseParameters";
			public const string Production = "Production";
			public const string AuthenticationServer = "AuthenticationServer";
			public const string Authentication = "Authentication";
			public const string AttributeMaxAuthentications = "MaxAuthentications";
		}
	}
}
