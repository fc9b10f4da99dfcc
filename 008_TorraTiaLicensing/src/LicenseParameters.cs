/*
 * Holds the settings for producing encrypted licenses and, in a subclass, for authenticating them
 * against a server, and moves those settings to and from XML. EncryptedLicenseParameters carries
 * the product name, password, key strength, encoding and serial-number options, plus internal key
 * bytes. Its Read and Write stream these values through XmlHelper, and string wrappers sit around
 * both. AuthenticatedLicenseParameters adds the server URL, password and authentication limit,
 * writes a second AuthenticationServer element, loads server settings from a file, and signs or
 * verifies data with SHA1 over RSA. Every Read closes the reader it is given and every Write
 * closes its writer, so each reader or writer serves only one call.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Web;
using System.Security;
using System.Security.Cryptography;

using com.ms;

namespace TorraTia.Licensing
{
	#region EncryptedLicenseParameters
	public class EncryptedLicenseParameters
	{
		#region private fields
		private string mProductName = null;
		private string mProductCode = null;
		private int mKeyStrength = 0;

		private bool mChecksumProductInfo = true;
		/// <summary>
		/// MaxSerialNo reads this flag to choose between the ushort and int caps.
		/// </summary>
		private bool mShortSerialNo = true;
		private TextEncoding mTextEncoding = TextEncoding.CodePage1252;

		private RSACryptoServiceProvider mRSAProvider = null;
		private byte[] mProductKey = null;
		private byte[] mAuthenticationKey = null;
		#endregion
		#region Properties
		public string ProductName
		{
			get{ return mProductName; }
			set{ mProductName = value; }
		}
		/// <summary>
		/// ProductPassword is stored in mProductCode, so both names refer to the same value.
		/// </summary>
		public string ProductPassword
		{
			get{ return mProductCode; }
			set{ mProductCode = value; }
		}
		public int KeyStrength
		{
			get{ return mKeyStrength; }
			set{ mKeyStrength = value; }
		}
		public TextEncoding TextEncoding
		{
			get{ return mTextEncoding; }
			set{ mTextEncoding = value; }
		}
		public bool ChecksumProductInfo
		{
			get{ return mChecksumProductInfo; }
			set{ mChecksumProductInfo = value; }
		}
		public bool ShortSerialNo
		{
			get{ return mShortSerialNo; }
			set{ mShortSerialNo = value; }
		}
		public int MaxSerialNo
		{
				get
				{
					if( mShortSerialNo )
						return ushort.MaxValue;	// 65,535
					else
						return int.MaxValue;	// 2,147,483,647
				}
			}
		#endregion
		#region Internal Properties
		internal RSACryptoServiceProvider RSAProvider
		{
			get{ return mRSAProvider; }
		}
		internal byte[] ProductKey
		{
			get{ return mProductKey; }
			set{ mProductKey = value; }
		}
		internal byte[] AuthenticationKey
		{
			get{ return mAuthenticationKey; }
			set{ mAuthenticationKey = value; }
		}
		#endregion
		#region Public Methods
		public virtual void ReadFromString(string xmlParameters)
		{
			// Read already closes this reader when it finishes, so the Close below only repeats
			// that step.
			XmlReader reader = XmlReader.Create(new StringReader(xmlParameters));
			Read(reader);
			reader.Close();
		}
		public virtual string WriteToString(bool includeGenerationParameters)
		{
			StringWriter writer = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter(writer);

			Write(xmlWriter,includeGenerationParameters);
			// Write has already closed xmlWriter, which flushes its buffered text into writer, so
			// ToString returns the whole document.
			string xmlResult = writer.ToString();
			xmlWriter.Close();
			writer.Close();

			return xmlResult;
		}
		public virtual void Read(XmlReader reader)
		{
			// read attributes
			if ((reader.IsStartElement( "Production" ))
			&&  (reader.HasAttributes))
			{
				// Attributes are read only when the first element is Production and it carries
				// attributes. MoveToFirstAttribute positions the reader on the first one, and the
				// do-while then visits each until MoveToNextAttribute returns false.
				reader.MoveToFirstAttribute();
				do
				{
					// MaxAuthentications is skipped here, so the base class never takes it.
					// AuthenticatedLicenseParameters.Read passes it to XmlHelper along with the
					// other attributes.
					if (reader.Name==EncryptedLicense.LicenseParametersSchema.AttributeMaxAuthentications)
					{	// deprecated attribute used in authentication parameters
					}
					else
						XmlHelper.ReadAttribute(this,reader);
				} while (reader.MoveToNextAttribute());
			}
			// read elements
			while((reader.IsStartElement())
			||	  (reader.Read()))
			{
				// IsStartElement skips ahead to the next content node and reports whether it is a
				// start element. Otherwise Read advances one node, and the loop ends when Read
				// returns false at the end of input. Each start element found is handed to
				// XmlHelper.
				XmlHelper.ReadElement(this,reader);
			}
			// done
			reader.Close();
		}
		public virtual void Write(XmlWriter writer, bool includeGenerationParameters)
		{
			// document
			writer.WriteComment(EncryptedLicense.LicenseParametersSchema.NamespaceDeclaration);
			writer.WriteStartElement(EncryptedLicense.LicenseParametersSchema.Root,EncryptedLicense.LicenseParametersSchema.SchemaURI);
			// attributes
			writer.WriteStartElement(EncryptedLicense.LicenseParametersSchema.Production,EncryptedLicense.LicenseParametersSchema.SchemaURI);
			// Without generation parameters, the Production element is written empty and no
			// elements or key bytes follow, so the output is only the root and an empty
			// Production.
			if( includeGenerationParameters )
			{
				XmlHelper.WriteAttribute(this,writer);
			}
			writer.WriteEndElement();
			// elements
			if( includeGenerationParameters )
			{
				XmlHelper.WriteElement(this,writer);
				// The key bytes are written after the other elements, each under a fixed path that
				// names this class and the field.
				XmlHelper.WriteCharArray(this,writer,"/com/ms/Licensing/EncryptedLicenseParameters/ProductKey",mProductKey);
				XmlHelper.WriteCharArray(this,writer,"/com/ms/Licensing/EncryptedLicenseParameters/AuthenticationKey",mAuthenticationKey);
			}
			// done
			writer.WriteEndElement();
			// Because Write closes the writer, the caller cannot write anything more to it
			// afterwards.
			writer.Close();
		}
		#endregion
	}
	#endregion
	#region AuthenticatedLicenseParameters
	public class AuthenticatedLicenseParameters: EncryptedLicenseParameters
	{
		#region private fields
		private string mServerURL = null;
		private string mServerPassword = null;
		private RSACryptoServiceProvider mServerRSAProvider = null;
		/// <summary>
		/// Starts at Int32.MaxValue (2,147,483,647) until it is set directly or read from XML.
		/// </summary>
		private int mMaxAuthentications = Int32.MaxValue;
		#endregion
		#region Properties
		public string AuthenticationPassword
		{
			get{ return mServerPassword; }
			set{ mServerPassword = value; }
		}
		public string AuthenticationServerURL
		{
			get{ return mServerURL; }
			set{ mServerURL = value; }
		}
		public int MaxAuthentications
		{
			get{ return mMaxAuthentications; }
			set{ mMaxAuthentications = value; }
		}
		#endregion
		#region Public Methods
		public override void Write(XmlWriter writer, bool includeGenerationParameters)
		{
			// One flag drives both sections: true writes both the generation and the
			// authentication parameters, and false writes neither.
			Write(writer,includeGenerationParameters,includeGenerationParameters);
		}
		/// <summary>
		/// Unlike the base Read, this skips no attribute, so MaxAuthentications on Production is
		/// read as well.
		/// </summary>
		public override void Read(XmlReader reader)
		{
			// read attributes
			if ((reader.IsStartElement( "Production" ))
			&&  (reader.HasAttributes))
			{
				reader.MoveToFirstAttribute();
				do
				{
					XmlHelper.ReadAttribute(this,reader);
				} while (reader.MoveToNextAttribute());
			}
			// read elements
			while(reader.IsStartElement()
			||	  reader.Read())
			{
				XmlHelper.ReadElement(this,reader);
			}
			// done
			reader.Close();
		}
		public void ConfigureServerSettings(string settingsFile)
		{
			//
			// read authentication settings
			//
			using( FileStream fs = File.OpenRead(settingsFile) )
			using( TextReader tr = new StreamReader(fs) )
			using( XmlReader xr = XmlReader.Create(tr) )
			{

				// Settings come from an Authentication element in the schema namespace. Its
				// attributes are read first, and then every start element that follows.
				XmlHelper.MoveToStartElement(xr,EncryptedLicense.LicenseParametersSchema.Authentication,EncryptedLicense.LicenseParametersSchema.SchemaURI);

				XmlHelper.ReadAttributes(this,xr);
				// read elements
				while(xr.IsStartElement()
				||	  xr.Read())
				{
					XmlHelper.ReadElement(this,xr);
				}
				// close
				xr.Close();
				tr.Close();
				fs.Close();

			}
			// trim whitespace
			mServerURL = mServerURL.Trim();
			// Both the URL and the password must have been set, by this file or beforehand, or
			// Trim throws NullReferenceException on their null defaults.
			mServerPassword = mServerPassword.Trim();
		}
		public string SignText(string text)
		{
			// The text is encoded as UTF-8 and the signature is returned as Base64, so VerifyText
			// needs the same text and this string unchanged.
			byte[] data = Encoding.UTF8.GetBytes(text);
			byte[] signature = SignData(data);
			return Convert.ToBase64String(signature);
		}
		public bool VerifyText(string text, string signature)
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			// A signature that is not valid Base64 makes this line throw FormatException instead
			// of returning false.
			byte[] sig = Convert.FromBase64String(signature);
			return VerifyData(data,sig);
		}
		public byte[] SignData(byte[] data)
		{
			// SignData and VerifyData both hash with SHA1 first. Data signed by one checks with
			// the other only when RSAProvider holds the same key pair, and signing needs its
			// private part.
			SHA1 sha = new SHA1CryptoServiceProvider();
			byte[] hash = sha.ComputeHash(data);
			// The hash algorithm is named by its OID, which must match the SHA1 digest computed
			// above (Mono knows the algorithm by OID, not by the provider's type name).
			byte[] signature = RSAProvider.SignHash(hash,CryptoConfig.MapNameToOID("SHA1"));
			return signature;
		}
		public bool VerifyData(byte[] data, byte[] signature)
		{
			SHA1 sha = new SHA1CryptoServiceProvider();
			byte[] hash = sha.ComputeHash(data);
			// A signature that does not match returns false instead of throwing.
			return RSAProvider.VerifyHash(hash,CryptoConfig.MapNameToOID("SHA1"),signature);
		}
		#endregion
		#region Public Properties
		public RSACryptoServiceProvider ServerRSAProvider
		{
			get{ return mServerRSAProvider; }
		}
		#endregion
		#region Protected Virtual Methods
		/// <summary>
		/// Writes the Production and AuthenticationServer elements in that order, each left empty
		/// unless its flag is set. It then writes the generation elements and key bytes, and last
		/// the authentication elements. The same XmlHelper calls with this object serve both
		/// sections.
		/// </summary>
		protected virtual void Write(XmlWriter writer, bool includeAuthenticationParameters, bool includeGenerationParameters)
		{
			// document
			writer.WriteComment(EncryptedLicense.LicenseParametersSchema.NamespaceDeclaration);
			writer.WriteStartElement(EncryptedLicense.LicenseParametersSchema.Root,EncryptedLicense.LicenseParametersSchema.SchemaURI);
			// attributes
			writer.WriteStartElement(EncryptedLicense.LicenseParametersSchema.Production,EncryptedLicense.LicenseParametersSchema.SchemaURI);
			if( includeGenerationParameters ){
				XmlHelper.WriteAttribute(this,writer);
			}
			writer.WriteEndElement();
			writer.WriteStartElement(EncryptedLicense.LicenseParametersSchema.AuthenticationServer,EncryptedLicense.LicenseParametersSchema.SchemaURI);
			if( includeAuthenticationParameters ){
				XmlHelper.WriteAttribute(this,writer);
			}
			writer.WriteEndElement();
			// elements
			if( includeGenerationParameters )
			{
				XmlHelper.WriteElement(this,writer);
				XmlHelper.WriteCharArray(this,writer,"/com/ms/Licensing/EncryptedLicenseParameters/ProductKey",ProductKey);
				XmlHelper.WriteCharArray(this,writer,"/com/ms/Licensing/EncryptedLicenseParameters/AuthenticationKey",AuthenticationKey);
			}
			if( includeAuthenticationParameters ){
				XmlHelper.WriteElement(this,writer);
			}
			// done
			writer.WriteEndElement();
			writer.Close();
		}
		#endregion
		#region Public Virtual Methods
		/// <summary>
		/// The first flag maps to includeAuthenticationParameters and the second to
		/// includeGenerationParameters. The string is read only after Write has closed xmlWriter
		/// and so flushed it.
		/// </summary>
		public virtual string WriteToString(bool includeAuthenticationPrivateParameters, bool includeEncryptedLicensePrivateParameters)
		{
			StringWriter writer = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter(writer);

			Write(xmlWriter,includeAuthenticationPrivateParameters,includeEncryptedLicensePrivateParameters);
			string xmlResult = writer.ToString();
			xmlWriter.Close();
			writer.Close();

			return xmlResult;
		}
		#endregion
	}
	#endregion
}
