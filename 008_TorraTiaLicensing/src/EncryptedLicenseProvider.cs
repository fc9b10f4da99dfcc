using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace TorraTia.Licensing
{
    public class EncryptedLicenseProvider : LicenseProvider
    {
        #region Constants

		const string base32Chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";

		#endregion

		#region Fields

		static byte[] publicKey;

		static byte[] privateKey;

		static EncryptedLicenseParameters parameters;

		const byte keyVersion = 1;

		Type licensedType;

		string licensedProductName;

		string licensedFile;

		#endregion

		#region Constructors

		public EncryptedLicenseProvider()
		{
		}

		public EncryptedLicenseProvider(Type type, string licenseFile)
		{
			this.licensedType = type;
			this.licensedFile = licenseFile;
		}

		public EncryptedLicenseProvider(string productName)
		{
			this.licensedProductName = productName;
		}

		public EncryptedLicenseProvider(string productName, string licenseFile)
		{
			this.licensedProductName = productName;
			this.licensedFile = licenseFile;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Reads the product's licence parameters (its name and RSA public key) that every key is
		/// checked against. Parameters that can't be read leave no parameters, so no key validates.
		/// </summary>
		public static void SetParameters(string xmlParameters)
		{
			EncryptedLicenseParameters read = new EncryptedLicenseParameters();
			try
			{
				read.ReadFromString(xmlParameters);
			}
			catch (Exception)
			{
				read = null;
			}
			parameters = read;
		}

		public static EncryptedLicenseParameters Parameters
		{
			get
			{
				return parameters;
			}
			set
			{
				parameters = value;
			}
		}

		/// <summary>
		/// Signs the serial number and product info with the product's private key; the parameters
		/// must hold it, which the parameters a program ships with never do.
		/// </summary>
		public virtual string GenerateKey(EncryptedLicenseParameters parameters, string productInfo, int serialNo)
		{
			if (serialNo < 0 || serialNo > parameters.MaxSerialNo)
				throw new ArgumentOutOfRangeException("serialNo");
			CustomGeneratorData d = new CustomGeneratorData();
			d.ProductInfo = productInfo;
			CreateData(d);
			if (d.Cancel)
				return null;
			byte[] data = CreateDataBytes(new object[] { parameters, serialNo, d.ProductInfo });
			byte[] key = CreateKeyBytes(new object[] { parameters, data }, keyVersion);
			return CreateKey(parameters, key, data, keyVersion);
		}

		public virtual string GenerateRuntimeKey(string designTimeLicenseKey)
		{
			EncryptedLicense license = ValidateLicenseKey(designTimeLicenseKey);
			return license == null ? null : license.LicenseKey;
		}

		public virtual void InstallLicense(Type type, EncryptedLicense license)
		{
			WriteKeyToFile(GetLicenseFilePath(null, type), license.LicenseKey);
		}

		public virtual EncryptedLicense InstallLicense(Type type, string licenseKey)
		{
			EncryptedLicense license = ValidateLicenseKey(licenseKey);
			if (license != null)
				InstallLicense(type, license);
			return license;
		}

		public virtual void InstallLicense(string licenseFile, EncryptedLicense license)
		{
			WriteKeyToFile(licenseFile, license.LicenseKey);
		}

		public virtual EncryptedLicense InstallLicense(string licenseFile, string licenseKey)
		{
			EncryptedLicense license = ValidateLicenseKey(licenseKey);
			if (license != null)
				InstallLicense(licenseFile, license);
			return license;
		}

		/// <summary>
		/// Installs the key into this provider's licence file; a key that doesn't validate throws.
		/// </summary>
		public EncryptedLicense AddLicenseKey(string licenseKey)
		{
			EncryptedLicense license = ValidateLicenseKey(licenseKey);
			if (license == null)
				throw new LicenseException(licensedType ?? typeof(EncryptedLicenseProvider), this, Resources.InvalidLicenseKey);
			WriteKeyToFile(ProviderLicenseFile, license.LicenseKey);
			return license;
		}

		public bool UninstallLicense()
		{
			try
			{
				UninstallLicense(ProviderLicenseFile);
				return true;
			}
			catch (Exception ex)
			{
				ShowError(Resources.ValidationTitle, ex.Message);
				return false;
			}
		}

		public virtual void UninstallLicense(Type type)
		{
			UninstallLicense(GetLicenseFilePath(null, type));
		}

		public virtual void UninstallLicense(string licenseFile)
		{
			if (File.Exists(licenseFile))
				File.Delete(licenseFile);
		}

		/// <summary>
		/// Every validation overload returns null for a key that is empty, can't be decoded or
		/// isn't signed with the product's key.
		/// </summary>
		public virtual EncryptedLicense ValidateLicenseKey(string licenseKey, LicenseContext context, Type type)
		{
			string runtimeKey = null;
			return ValidateLicenseKey(licenseKey, context == null ? LicenseUsageMode.Runtime : context.UsageMode, false, ref runtimeKey);
		}

        public EncryptedLicense ValidateLicenseKey(string licenseKey)
        {
			string runtimeKey = null;
			return ValidateLicenseKey(licenseKey, LicenseUsageMode.Runtime, false, ref runtimeKey);
        }

		public EncryptedLicense ValidateLicenseKey(string licenseParameters, string licenseKey)
        {
			SetParameters(licenseParameters);
			return ValidateLicenseKey(licenseKey);
        }

		public virtual EncryptedLicense GetLicense(string licenseFile)
        {
			return ValidateLicenseKey(ReadKeyFromFile(licenseFile));
        }

		public EncryptedLicense GetLicense(string licenseParameters, string licenseFile)
        {
			SetParameters(licenseParameters);
			return GetLicense(licenseFile);
        }

        /// <summary>
        /// Overrides the framework hook that the licensing system calls at design time and at run
        /// time: the licence installed for the type, or null (an exception when allowed).
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
			EncryptedLicense license = GetLicense(context, type.Assembly, type);
			if (license == null && allowExceptions)
				throw new LicenseException(type, instance, Resources.InvalidLicenseKey);
			return license;
        }

		public virtual EncryptedLicense GetLicense(LicenseContext context, Assembly assembly, Type type)
		{
			string key = context == null ? null : context.GetSavedLicenseKey(type, assembly);
			if (key == null)
				key = ReadKeyFromFile(GetLicenseFilePath(context, type));
			return ValidateLicenseKey(key, context, type);
		}

		/// <summary>
		/// Base64, or Base32 with the key alphabet in groups of five; DecodeFromText reverses
		/// either and gives null for text that isn't in that form.
		/// </summary>
		protected internal virtual string EncodeToText(byte[] data, TextEncoding encoding)
		{
			if (encoding == TextEncoding.Base64)
				return Convert.ToBase64String(data);
			StringBuilder text = new StringBuilder();
			int buffer = 0, bits = 0;
			foreach (byte b in data)
			{
				buffer = (buffer << 8) | b;
				bits += 8;
				while (bits >= 5)
				{
					AppendGrouped(text, base32Chars[(buffer >> (bits - 5)) & 31]);
					bits -= 5;
				}
			}
			if (bits > 0)
				AppendGrouped(text, base32Chars[(buffer << (5 - bits)) & 31]);
			return text.ToString();
		}

		static void AppendGrouped(StringBuilder text, char c)
		{
			if (text.Length > 0 && (text.Length + 1) % 6 == 0)
				text.Append('-');
			text.Append(c);
		}

		protected internal virtual byte[] DecodeFromText(string text, TextEncoding encoding)
		{
			try
			{
				if (encoding == TextEncoding.Base64)
					return Convert.FromBase64String(text.Trim());
				MemoryStream data = new MemoryStream();
				int buffer = 0, bits = 0;
				foreach (char c in text.ToUpperInvariant())
				{
					if (c == '-' || char.IsWhiteSpace(c))
						continue;
					int value = base32Chars.IndexOf(c);
					if (value < 0)
						return null;
					buffer = (buffer << 5) | value;
					bits += 5;
					if (bits >= 8)
					{
						data.WriteByte((byte)(buffer >> (bits - 8)));
						bits -= 8;
					}
				}
				return data.ToArray();
			}
			catch (FormatException)
			{
				return null;
			}
		}

		/// <summary>
		/// The key bytes: the data followed by the product key's signature over the product name and
		/// the data. d holds the parameters and the data bytes.
		/// </summary>
		static byte[] CreateKeyBytes(object d, int version)
		{
			object[] items = (object[])d;
			EncryptedLicenseParameters p = (EncryptedLicenseParameters)items[0];
			byte[] data = (byte[])items[1];
			byte[] signature = p.RSAProvider.SignHash(HashKeyData(p, data), CryptoConfig.MapNameToOID("SHA1"));
			byte[] key = new byte[data.Length + signature.Length];
			data.CopyTo(key, 0);
			signature.CopyTo(key, data.Length);
			return key;
		}

		/// <summary>
		/// The data bytes: key version, serial number (two bytes when short) and the product info.
		/// d holds the parameters, the serial number and the product info.
		/// </summary>
		static byte[] CreateDataBytes(object d)
		{
			object[] items = (object[])d;
			EncryptedLicenseParameters p = (EncryptedLicenseParameters)items[0];
			int serialNo = (int)items[1];
			byte[] info = TextBytes(p).GetBytes((string)items[2] ?? "");
			MemoryStream data = new MemoryStream();
			data.WriteByte(keyVersion);
			if (!p.ShortSerialNo)
			{
				data.WriteByte((byte)(serialNo >> 24));
				data.WriteByte((byte)(serialNo >> 16));
			}
			data.WriteByte((byte)(serialNo >> 8));
			data.WriteByte((byte)serialNo);
			data.WriteByte((byte)info.Length);
			data.Write(info, 0, info.Length);
			return data.ToArray();
		}

		/// <summary>
		/// Prepares the generator data: product info is never null and at most 255 bytes long.
		/// </summary>
		internal static void CreateData(object d)
		{
			CustomGeneratorData data = (CustomGeneratorData)d;
			if (data.ProductInfo == null)
				data.ProductInfo = "";
			if (data.ProductInfo.Length > 255)
				data.Cancel = true;
		}

		string CreateKey(EncryptedLicenseParameters parameters, byte[] KEY_BYTES, byte[] DATA_BYTES, int version)
		{
			return EncodeToText(KEY_BYTES, parameters.TextEncoding);
		}

		static Encoding TextBytes(EncryptedLicenseParameters p)
		{
			return p.TextEncoding == TextEncoding.CodePage1252 ? Encoding.GetEncoding(1252) : Encoding.UTF8;
		}

		static byte[] HashKeyData(EncryptedLicenseParameters p, byte[] data)
		{
			byte[] name = Encoding.UTF8.GetBytes(p.ProductName ?? "");
			byte[] signed = new byte[name.Length + data.Length];
			name.CopyTo(signed, 0);
			data.CopyTo(signed, name.Length);
			using (SHA1 sha = SHA1.Create())
				return sha.ComputeHash(signed);
		}

		protected virtual EncryptedLicense ValidateLicenseKey(string licenseKey, LicenseUsageMode usageMode, bool generateRuntimeLicenseKey, ref string runtimeLicenseKey)
		{
			EncryptedLicenseParameters p = parameters;
			if (licenseKey == null || licenseKey.Trim().Length == 0 || p == null || p.RSAProvider == null)
				return null;
			byte[] key = DecodeFromText(licenseKey, p.TextEncoding);
			int signatureLength = p.RSAProvider.KeySize / 8;
			int serialLength = p.ShortSerialNo ? 2 : 4;
			if (key == null || key.Length < 2 + serialLength + signatureLength || key[0] != keyVersion)
				return null;
			int infoLength = key[1 + serialLength];
			int dataLength = 2 + serialLength + infoLength;
			if (key.Length != dataLength + signatureLength)
				return null;
			byte[] data = new byte[dataLength];
			byte[] signature = new byte[signatureLength];
			Array.Copy(key, data, dataLength);
			Array.Copy(key, dataLength, signature, 0, signatureLength);
			try
			{
				if (!p.RSAProvider.VerifyHash(HashKeyData(p, data), CryptoConfig.MapNameToOID("SHA1"), signature))
					return null;
			}
			catch (CryptographicException)
			{
				return null;
			}
			int serialNo = 0;
			for (int i = 1; i <= serialLength; i++)
				serialNo = (serialNo << 8) | data[i];
			string productInfo = TextBytes(p).GetString(data, 2 + serialLength, infoLength);
			string text = EncodeToText(key, p.TextEncoding);
			if (generateRuntimeLicenseKey)
				runtimeLicenseKey = text;
			return new EncryptedLicense(text, serialNo, productInfo);
		}

		protected virtual string ReadKeyFromFile(string licenseFile)
		{
			if (licenseFile == null || !File.Exists(licenseFile))
				return null;
			return File.ReadAllText(licenseFile).Trim();
		}

		protected virtual void WriteKeyToFile(string licenseFile, string licenseKey)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(licenseFile));
			File.WriteAllText(licenseFile, licenseKey);
		}

		protected virtual string GetLicenseDirectory(LicenseContext context, Type type)
		{
			return Path.GetDirectoryName(type.Assembly.Location);
		}

		protected virtual string GetLicenseFilePath(LicenseContext context, Type type)
		{
			return Path.Combine(GetLicenseDirectory(context, type), type.FullName + ".lic");
		}

		/// <summary>
		/// This provider's licence file: the one it was made with, else the one of its product name
		/// under the common application data folder, else the one of its type.
		/// </summary>
		string ProviderLicenseFile
		{
			get
			{
				if (licensedFile != null && licensedFile.Length > 0)
					return licensedFile;
				if (licensedProductName != null && licensedProductName.Length > 0)
					return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), licensedProductName), licensedProductName + ".lic");
				return GetLicenseFilePath(null, licensedType);
			}
		}

		protected virtual void ShowError(string title, string message)
		{
			MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		#endregion
	}
}
