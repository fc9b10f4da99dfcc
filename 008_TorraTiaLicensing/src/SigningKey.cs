using System;
using System.Security.Cryptography;
using System.Text;

namespace TorraTia.Licensing
{
	/// <summary>
	/// The licence server's public key, which checks the signature the server gives an
	/// authenticated licence. Default is the key of the product's parameters last read.
	/// </summary>
	public class SigningKey
	{
		private readonly RSACryptoServiceProvider rsa;

		public SigningKey(RSACryptoServiceProvider rsa)
		{
			this.rsa = rsa;
		}

		public static SigningKey Default { get; set; }

		/// <summary>
		/// True when the signature (Base64) is the server's SHA-1 RSA signature of the text.
		/// </summary>
		public bool Verify(string text, string signature)
		{
			if (rsa == null || signature == null || signature.Length == 0)
				return false;
			try
			{
				using (SHA1 sha = SHA1.Create())
					return rsa.VerifyHash(sha.ComputeHash(Encoding.UTF8.GetBytes(text)), CryptoConfig.MapNameToOID("SHA1"), Convert.FromBase64String(signature));
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	/// <summary>
	/// Checks an authenticated licence: its key against the product's parameters and the server's
	/// signature over product, key and computer id. The sender of the callbacks is the manager,
	/// which holds the decoded licence when it was valid.
	/// </summary>
	public class EncryptedLicenseKeyManager
	{
		private readonly SigningKey signingKey;
		private EncryptedLicense encryptedLicense;

		private EncryptedLicenseKeyManager(SigningKey signingKey)
		{
			this.signingKey = signingKey;
		}

		public static EncryptedLicenseKeyManager GetKeyManager(SigningKey signingKey)
		{
			return new EncryptedLicenseKeyManager(signingKey);
		}

		public EncryptedLicense EncryptedLicense
		{
			get { return encryptedLicense; }
		}

		public static string SignedText(string productName, string key, string computerId)
		{
			return productName + "\n" + key + "\n" + computerId;
		}

		public void ValidateLicenseKey(string productName, string key, string computerId, string signature,
			EventHandler valid, EventHandler corrupt, EventHandler timeout)
		{
			encryptedLicense = new EncryptedLicenseProvider(productName).ValidateLicenseKey(key);
			if (encryptedLicense == null || signingKey == null
				|| !signingKey.Verify(SignedText(productName, key, computerId), signature))
			{
				encryptedLicense = null;
				corrupt(this, EventArgs.Empty);
				return;
			}
			valid(this, EventArgs.Empty);
		}
	}
}
