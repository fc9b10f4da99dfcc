using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace TorraTia.Licensing
{
	/// <summary>
	/// Revocation state of the licence last checked.
	/// </summary>
	public class RevocationStatus
	{
		public StatusCode Status = StatusCode.InvalidSignature;
		public DateTime Expiration = DateTime.MaxValue;
	}

	/// <summary>
	/// Authentication and revocation state of the licence last checked.
	/// </summary>
	public class LicenseStates
	{
		public AuthenticationStatus AuthenticationStatus = AuthenticationStatus.NotValidated;
		public RevocationStatus RevocationStatus = new RevocationStatus();
	}

	/// <summary>
	/// Licences bound to this computer: a key that validates against the product's parameters,
	/// authenticated by the licence server, which signs product, key and computer id. The licence
	/// file keeps the key and the server's signature.
	/// </summary>
	public class AuthenticatedLicenseProvider : LicenseProvider
	{
		private AuthenticatedLicenseParameters parameters;
		private readonly string licenseFile;
		private AuthenticatedLicense license;
		private readonly LicenseStates licenseStates = new LicenseStates();

		public AuthenticatedLicenseProvider()
		{
		}

		/// <summary>
		/// Reads the product's parameters; parameters that can't be read validate no key.
		/// </summary>
		public AuthenticatedLicenseProvider(string licenseParameters, string licenseFile)
		{
			this.licenseFile = licenseFile;
			EncryptedLicenseProvider.SetParameters(licenseParameters);
			try
			{
				parameters = new AuthenticatedLicenseParameters();
				parameters.ReadFromString(licenseParameters);
			}
			catch (Exception)
			{
				parameters = null;
			}
			SigningKey.Default = new SigningKey(parameters == null ? null : parameters.ServerRSAProvider);
		}

		public bool IgnoreProductId { get; set; }

		public LicenseStates LicenseStates
		{
			get { return licenseStates; }
		}

		public AuthenticationStatus AuthenticationStatus
		{
			get { return licenseStates.AuthenticationStatus; }
		}

		public AuthenticatedLicense License
		{
			get { return license; }
		}

		/// <summary>
		/// This computer's identity: a hash of its name and system.
		/// </summary>
		public string InstallationId
		{
			get
			{
				using (SHA1 sha = SHA1.Create())
				{
					byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.OSVersion.Platform));
					return BitConverter.ToString(hash, 0, 8).Replace("-", "");
				}
			}
		}

		string ServerURL
		{
			get
			{
				string url = Properties.Settings.Default.AuthenticationServerURL;
				if ((url == null || url.Length == 0) && parameters != null)
					url = parameters.AuthenticationServerURL;
				return url;
			}
		}

		/// <summary>
		/// Asks the licence server to authenticate the installed licence's key for this computer.
		/// Only a signature that the server's key verifies makes the licence valid.
		/// </summary>
		public void ValidateLicense(bool showErrors)
		{
			if (license == null)
			{
				SetState(AuthenticationStatus.NoLicenseKey);
				return;
			}
			if (license.AuthenticationKey == null || license.AuthenticationKey.Length == 0)
			{
				SetState(AuthenticationStatus.NoLicenseKeyText);
				return;
			}
			licenseStates.AuthenticationStatus = AuthenticationStatus.Validating;
			try
			{
				using (WebClient client = new WebClient())
				{
					NameValueCollection request = new NameValueCollection();
					request["product"] = license.ProductName;
					request["key"] = license.AuthenticationKey;
					request["computerId"] = InstallationId;
					XmlDocument answer = new XmlDocument();
					answer.LoadXml(Encoding.UTF8.GetString(client.UploadValues(ServerURL, request)));
					XmlElement result = answer.DocumentElement;
					string status = result.GetAttribute("Status");
					if (status == AuthenticationStatus.Revoked.ToString())
					{
						SetState(AuthenticationStatus.Revoked);
						return;
					}
					AuthenticatedLicense signed = new AuthenticatedLicense(license.ProductName, license.AuthenticationKey, InstallationId, result.GetAttribute("Signature"));
					if (status == AuthenticationStatus.Authenticated.ToString() && signed.Status == AuthenticatedLicenseStatus.Valid)
					{
						license = signed;
						if (licenseFile != null)
							SaveLicenseFile(licenseFile, license);
						SetState(AuthenticationStatus.Authenticated);
						return;
					}
				}
			}
			catch (Exception)
			{
			}
			SetState(AuthenticationStatus.NotAuthenticated);
		}

		void SetState(AuthenticationStatus status)
		{
			licenseStates.AuthenticationStatus = status;
			licenseStates.RevocationStatus.Status = (status == AuthenticationStatus.Authenticated) ? StatusCode.Valid : StatusCode.InvalidSignature;
		}

		public void SaveLicenseFile(string licenseFile, AuthenticatedLicense license)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(licenseFile)));
			using (XmlWriter writer = XmlWriter.Create(licenseFile, new XmlWriterSettings { Indent = true }))
			{
				writer.WriteStartElement("AuthenticatedLicense");
				writer.WriteElementString("ProductName", license.ProductName);
				writer.WriteElementString("AuthenticationKey", license.AuthenticationKey);
				writer.WriteElementString("ComputerID", license.ComputerID ?? "");
				writer.WriteElementString("Signature", license.Signature ?? "");
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// The licence kept in the file, checked as it is read; null when the file can't be read.
		/// </summary>
		public AuthenticatedLicense LoadLicenseFile(string licenseFile)
		{
			try
			{
				XmlDocument document = new XmlDocument();
				document.Load(licenseFile);
				XmlElement root = document.DocumentElement;
				string signature = root["Signature"].InnerText;
				license = new AuthenticatedLicense(root["ProductName"].InnerText, root["AuthenticationKey"].InnerText,
					root["ComputerID"].InnerText, signature.Length == 0 ? null : signature);
				if (license.Status == AuthenticatedLicenseStatus.Valid && license.ComputerID == InstallationId)
					SetState(AuthenticationStatus.Authenticated);
				else
					SetState(AuthenticationStatus.NotAuthenticated);
				return license;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Installs a key for the product: a key that doesn't match the product's parameters throws
		/// ArgumentException. With authenticate, the licence server is asked at once.
		/// </summary>
		public AuthenticatedLicense InstallAuthenticatedLicense(string productName, string key, bool authenticate, Type typeToLicense)
		{
			if (key == null || key.Trim().Length == 0)
				throw new ArgumentException(Resources.NoLicenseKeyTextMessage, "key");
			if (new EncryptedLicenseProvider(productName).ValidateLicenseKey(key) == null)
				throw new ArgumentException(Resources.InvalidLicenseKey, "key");
			license = new AuthenticatedLicense(productName, key.Trim(), InstallationId, null);
			if (licenseFile != null)
				SaveLicenseFile(licenseFile, license);
			if (authenticate)
				ValidateLicense(false);
			else
				SetState(AuthenticationStatus.NotValidated);
			return license;
		}

		public void UninstallAuthenticatedLicense(string productName)
		{
			if (licenseFile != null && File.Exists(licenseFile))
				File.Delete(licenseFile);
			license = null;
			SetState(AuthenticationStatus.NoLicenseKey);
		}

		/// <summary>
		/// The framework hook: the installed licence when it is valid for this computer.
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			AuthenticatedLicense installed = licenseFile == null ? null : LoadLicenseFile(licenseFile);
			if (installed != null && licenseStates.AuthenticationStatus == AuthenticationStatus.Authenticated)
				return installed;
			if (allowExceptions)
				throw new LicenseException(type, instance, Resources.NotAuthenticatedMessage);
			return null;
		}
	}
}
