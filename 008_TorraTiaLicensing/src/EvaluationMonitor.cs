using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TorraTia.Licensing
{
	/// <summary>
	/// Keeps the evaluation record of a product on this computer: first and last day of use and
	/// the number of uses, sealed with the evaluation password so that an edited record, or a clock
	/// set back before the last use, ends the evaluation.
	/// </summary>
	public class EvaluationMonitor
	{
		/// <summary>How long Continue stays disabled during an extended trial.</summary>
		public static TimeSpan DefaultExtendedTrialDelay = TimeSpan.FromSeconds(10);

		private string productName;
		private readonly string password;
		private int trialDays = 30;
		private int extendedTrialDays;
		private DateTime firstUseDate;
		private DateTime lastUseDate;
		private int usageCount;
		private bool invalid;
		private readonly bool readOnly;

		public EvaluationMonitor(string productName, string password) : this(productName, password, false)
		{
		}

		/// <summary>
		/// With readOnly the record is only read: no use is counted, and where no evaluation was
		/// started none is started (it counts as expired).
		/// </summary>
		public EvaluationMonitor(string productName, string password, bool readOnly)
		{
			this.password = password ?? "";
			this.readOnly = readOnly;
			this.ProductName = productName;
		}

		/// <summary>
		/// Setting the product name reads its record and counts this use.
		/// </summary>
		public string ProductName
		{
			get { return productName; }
			set
			{
				productName = value;
				Load();
				RecordUse();
			}
		}

		public int TrialDays
		{
			get { return trialDays; }
			set { trialDays = value; }
		}

		public int ExtendedTrialDays
		{
			get { return extendedTrialDays; }
			set { extendedTrialDays = value; }
		}

		public DateTime FirstUseDate
		{
			get { return firstUseDate; }
		}

		public DateTime LastUseDate
		{
			get { return lastUseDate; }
		}

		public int UsageCount
		{
			get { return usageCount; }
		}

		/// <summary>Whole days since the first use (0 on the first day).</summary>
		public int DaysInUse
		{
			get { return Math.Max(0, (DateTime.Now.Date - firstUseDate.Date).Days); }
		}

		/// <summary>True when the record was edited or the clock was set back (read only: or there is none).</summary>
		public bool Invalid
		{
			get { return invalid; }
		}

		public bool InExtendedTrial
		{
			get { return !invalid && DaysInUse >= trialDays && DaysInUse < trialDays + extendedTrialDays; }
		}

		public bool Expired
		{
			get { return invalid || DaysInUse >= trialDays + extendedTrialDays; }
		}

		public string RecordFile
		{
			get
			{
				return Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorraTia.com"), productName), "evaluation.dat");
			}
		}

		void Load()
		{
			invalid = false;
			DateTime now = DateTime.Now;
			firstUseDate = lastUseDate = now;
			usageCount = 0;
			if (!File.Exists(RecordFile))
			{
				invalid = readOnly;
				return;
			}
			string[] parts = File.ReadAllText(RecordFile).Trim().Split('|');
			long first, last;
			if (parts.Length != 4 || Seal(parts[0] + "|" + parts[1] + "|" + parts[2]) != parts[3]
				|| !long.TryParse(parts[0], out first) || !long.TryParse(parts[1], out last)
				|| !int.TryParse(parts[2], out usageCount))
			{
				invalid = true;
				return;
			}
			firstUseDate = new DateTime(first);
			lastUseDate = new DateTime(last);
			if (now < lastUseDate.AddHours(-1))
				invalid = true;
		}

		void RecordUse()
		{
			if (invalid || readOnly)
				return;
			usageCount++;
			lastUseDate = DateTime.Now;
			string data = firstUseDate.Ticks.ToString(CultureInfo.InvariantCulture) + "|" + lastUseDate.Ticks.ToString(CultureInfo.InvariantCulture) + "|" + usageCount.ToString(CultureInfo.InvariantCulture);
			Directory.CreateDirectory(Path.GetDirectoryName(RecordFile));
			File.WriteAllText(RecordFile, data + "|" + Seal(data));
		}

		string Seal(string data)
		{
			using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(productName + "|" + password)))
				return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)));
		}
	}
}
