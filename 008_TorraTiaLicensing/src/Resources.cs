using System.Globalization;
using System.Resources;

namespace TorraTia.Licensing
{
	/// <summary>
	/// The licensing library's texts (Resources.resx).
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("TorraTia.Licensing.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string NoLicenseProviderFound
		{
			get { return ResourceManager.GetString("NoLicenseProviderFound", resourceCulture); }
		}

		internal static string ProductIdNotProvided
		{
			get { return ResourceManager.GetString("ProductIdNotProvided", resourceCulture); }
		}

		internal static string InstallButton
		{
			get { return ResourceManager.GetString("InstallButton", resourceCulture); }
		}

		internal static string SaveLicenseButton
		{
			get { return ResourceManager.GetString("SaveLicenseButton", resourceCulture); }
		}

		internal static string LoadLicenseButton
		{
			get { return ResourceManager.GetString("LoadLicenseButton", resourceCulture); }
		}

		internal static string UninstallButton
		{
			get { return ResourceManager.GetString("UninstallButton", resourceCulture); }
		}

		internal static string CloseButton
		{
			get { return ResourceManager.GetString("CloseButton", resourceCulture); }
		}

		internal static string NotValidatedMessage
		{
			get { return ResourceManager.GetString("NotValidatedMessage", resourceCulture); }
		}

		internal static string ValidatingMessage
		{
			get { return ResourceManager.GetString("ValidatingMessage", resourceCulture); }
		}

		internal static string NotAuthenticatedMessage
		{
			get { return ResourceManager.GetString("NotAuthenticatedMessage", resourceCulture); }
		}

		internal static string NoLicenseKeyMessage
		{
			get { return ResourceManager.GetString("NoLicenseKeyMessage", resourceCulture); }
		}

		internal static string NoLicenseKeyTextMessage
		{
			get { return ResourceManager.GetString("NoLicenseKeyTextMessage", resourceCulture); }
		}

		internal static string NoAuthKeyMessage
		{
			get { return ResourceManager.GetString("NoAuthKeyMessage", resourceCulture); }
		}

		internal static string AuthenticatedMessage
		{
			get { return ResourceManager.GetString("AuthenticatedMessage", resourceCulture); }
		}

		internal static string RevokedMessage
		{
			get { return ResourceManager.GetString("RevokedMessage", resourceCulture); }
		}

		internal static string NotValidatedCaption
		{
			get { return ResourceManager.GetString("NotValidatedCaption", resourceCulture); }
		}

		internal static string ValidatingCaption
		{
			get { return ResourceManager.GetString("ValidatingCaption", resourceCulture); }
		}

		internal static string NotAuthenticatedCaption
		{
			get { return ResourceManager.GetString("NotAuthenticatedCaption", resourceCulture); }
		}

		internal static string NoLicenseKeyCaption
		{
			get { return ResourceManager.GetString("NoLicenseKeyCaption", resourceCulture); }
		}

		internal static string NoAuthKeyCaption
		{
			get { return ResourceManager.GetString("NoAuthKeyCaption", resourceCulture); }
		}

		internal static string RevokedCaption
		{
			get { return ResourceManager.GetString("RevokedCaption", resourceCulture); }
		}

		internal static string AuthenticatedCaption
		{
			get { return ResourceManager.GetString("AuthenticatedCaption", resourceCulture); }
		}

		internal static string LicenseFilter
		{
			get { return ResourceManager.GetString("LicenseFilter", resourceCulture); }
		}

		internal static string SaveLicenseTitle
		{
			get { return ResourceManager.GetString("SaveLicenseTitle", resourceCulture); }
		}

		internal static string LoadLicenseTitle
		{
			get { return ResourceManager.GetString("LoadLicenseTitle", resourceCulture); }
		}

		internal static string LicenseValidMessage
		{
			get { return ResourceManager.GetString("LicenseValidMessage", resourceCulture); }
		}

		internal static string InvalidSignature
		{
			get { return ResourceManager.GetString("InvalidSignature", resourceCulture); }
		}

		internal static string InvalidXml
		{
			get { return ResourceManager.GetString("InvalidXml", resourceCulture); }
		}

		internal static string ExpirationDateFormat
		{
			get { return ResourceManager.GetString("ExpirationDateFormat", resourceCulture); }
		}

		internal static string LicenseExpired
		{
			get { return ResourceManager.GetString("LicenseExpired", resourceCulture); }
		}

		internal static string ComputerIdentity
		{
			get { return ResourceManager.GetString("ComputerIdentity", resourceCulture); }
		}

		internal static string NoLicenseSave
		{
			get { return ResourceManager.GetString("NoLicenseSave", resourceCulture); }
		}

		internal static string ValidationTitle
		{
			get { return ResourceManager.GetString("ValidationTitle", resourceCulture); }
		}

		internal static string LicenseEmpty
		{
			get { return ResourceManager.GetString("LicenseEmpty", resourceCulture); }
		}

		internal static string LicenseError
		{
			get { return ResourceManager.GetString("LicenseError", resourceCulture); }
		}

		internal static string InvalidLicenseKey
		{
			get { return ResourceManager.GetString("InvalidLicenseKey", resourceCulture); }
		}

		internal static string EvaluationDaysRemaining
		{
			get { return ResourceManager.GetString("EvaluationDaysRemaining", resourceCulture); }
		}

		internal static string EvaluationExpired
		{
			get { return ResourceManager.GetString("EvaluationExpired", resourceCulture); }
		}
	}
}
