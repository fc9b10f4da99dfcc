/*
 * Holds a license key, its serial number and its product info, all set once in the constructor and
 * exposed read-only; Dispose releases nothing because only these values are held.
 */
using System.ComponentModel;

namespace TorraTia.Licensing
{
	public partial class EncryptedLicense : License
	{
		private string      licenseKey;
		private int         serialNo;
		private string      productInfo;

		public EncryptedLicense(string key, int serialNo, string productInfo)
		{
			this.licenseKey = key;
			this.serialNo = serialNo;
			this.productInfo = productInfo;
		}

		public override string LicenseKey
		{
			get{return this.licenseKey;}
		}

		public string ProductInfo
		{
			get{return this.productInfo;}
		}

		public int SerialNo
		{
			get{ return serialNo;}
		}

		public override void Dispose()
		{
		}
	}
}
