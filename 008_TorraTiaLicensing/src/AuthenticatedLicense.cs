/*
 * Represents a license key checked against a product name, computer ID and signature. The
 * constructor stores the four inputs and passes them to the key manager for SigningKey.Default,
 * along with three handlers. Whichever handler runs calls Initialize to record the outcome: the
 * decoded EncryptedLicense with status Valid, or a null license with status Corrupt or Timeout.
 * Until a handler runs, Status keeps the enum's default value and EncryptedLicense stays null, so
 * ProductInfo and SerialNo fall back to an empty string and zero.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;

namespace TorraTia.Licensing
{
	public class AuthenticatedLicense : License
	{
		AuthenticatedLicenseStatus      status;
		private string                  signature;
		private string                  key;
		private string                  computerId;
		private string                  productName;
		private EncryptedLicense		encryptedLicense;

		public AuthenticatedLicense(string productName, string encryptedLicenseKey,
			string computerID, string signature)
		{
			// A null or empty product name is rejected before validation starts, so every
			// constructed instance has a non-empty ProductName.
			if(productName == null || productName.Length == 0)
				throw new ArgumentNullException("productName", "The license is corrupt "+
					"because is doesn't associated with any product.");
			this.productName = productName;
			this.key = encryptedLicenseKey;
			this.computerId = computerID;
			this.signature = signature;

			EncryptedLicenseKeyManager
				.GetKeyManager(SigningKey.Default)
					.ValidateLicenseKey(
						productName,
						encryptedLicenseKey,
						computerId,
						signature,
						new EventHandler(
						delegate (object sender, EventArgs args)
						{
							// The success handler takes the decoded license from the manager
							// passed as sender.
							EncryptedLicense lic = (sender as EncryptedLicenseKeyManager).EncryptedLicense;
							this.Initialize(lic, AuthenticatedLicenseStatus.Valid);
						}),
						new EventHandler(
						delegate (object sender, EventArgs args)
						{
							this.Initialize(null, AuthenticatedLicenseStatus.Corrupt);
						}),
						new EventHandler(
						delegate (object sender, EventArgs args)
						{
							this.Initialize(null, AuthenticatedLicenseStatus.Timeout);
						}));
		}

		public AuthenticatedLicenseStatus Status
		{
			get{ return this.status; }
		}

		/// <summary>
		/// True whenever a signature string was supplied, even an empty one; it says nothing about
		/// whether validation succeeded, which is what Status reports.
		/// </summary>
		public bool Signed
		{
			get{ return this.signature != null; }
		}

		/// <summary>
		/// Returns the key text as given to the constructor, not the decoded license's key;
		/// AuthenticationKey returns the same field.
		/// </summary>
		public override string LicenseKey
		{
			get{return this.key;}
		}

		/// <summary>
		/// The authentication key the user installed (the key text of this licence).
		/// </summary>
		public string AuthenticationKey
		{
			get{return this.key;}
		}

		public EncryptedLicense EncryptedLicense
		{
			get{return this.encryptedLicense;}
		}

		public string ProductInfo
		{
			get
			{
				EncryptedLicense e = this.EncryptedLicense;
				if(e == null)
					return "";
				return e.ProductInfo;
			}
		}

		public int SerialNo
		{
			get
			{
				EncryptedLicense e = this.EncryptedLicense;
				if(e == null)
					return 0;
				return e.SerialNo;
			}
		}

		public string ComputerID
		{
			get{return this.computerId;}
		}

		public string ProductName
		{
			get{return this.productName;}
		}

		public string Signature
		{
			get{return this.signature;}
		}

		public override void Dispose()
		{
		}

		internal void Initialize(EncryptedLicense e, AuthenticatedLicenseStatus status)
		{
			this.encryptedLicense = e;
			this.status = status;
		}
	}
}
