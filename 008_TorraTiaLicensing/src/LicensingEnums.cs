namespace TorraTia.Licensing
{
	/// <summary>
	/// Result of the key check made when an AuthenticatedLicense is built. NotValidated is the
	/// value left when no check has answered, so an unchecked licence never reads as valid.
	/// </summary>
	public enum AuthenticatedLicenseStatus
	{
		NotValidated = 0,
		Valid,
		Corrupt,
		Timeout
	}

	/// <summary>
	/// The button the user left the evaluation dialog with.
	/// </summary>
	public enum EvaluationDialogResult
	{
		None = 0,
		Continue,
		InstallLicense,
		Exit
	}

	/// <summary>
	/// Where the authentication of the installed licence with the licence server stands.
	/// </summary>
	public enum AuthenticationStatus
	{
		NotValidated = 0,
		Validating,
		NotAuthenticated,
		NoLicenseKey,
		NoLicenseKeyText,
		NoAuthKey,
		Authenticated,
		Revoked
	}

	/// <summary>
	/// Revocation check of a licence.
	/// </summary>
	public enum StatusCode
	{
		Valid = 0,
		InvalidSignature,
		InvalidXml,
		Expired
	}

	/// <summary>
	/// How key bytes are written as text (Base32 uses the provider's key alphabet) and how product
	/// info text is turned into bytes (CodePage1252).
	/// </summary>
	public enum TextEncoding
	{
		CodePage1252 = 0,
		Base32,
		Base64
	}
}
