/*
 * Declares plain data holders with no behaviour beyond setting fields. MultipartArgs is event data
 * that carries a process ID, a part number, a part count and the names of missing parts.
 * HostPropertyList is a list of HostProperty records, each holding a host ID, an email address, an
 * encryption key and notes.
 */
#region Imports
using System;
using System.Collections.Generic;
#endregion Imports

namespace com.torratia.eftp.client
{
	/// <summary>
	/// This class defines the parameters associated with multi-part
	/// </summary>
	public class MultipartArgs : EventArgs
	{
		#region Properties
		public int NumberOfParts;
		public int PartNumber;
		public string ProcessID = "";
		/// <summary>
		/// The empty-array default applies only before the constructor runs, since the constructor
		/// overwrites it with whatever is passed, including null.
		/// </summary>
		public string[] MissingParts = new string[0];
		#endregion Properties
		#region Methods
		#region Constructors
		/// <summary>
		/// Assigns each argument directly, with no range or null checks.
		/// </summary>
		public MultipartArgs(string processID, int partNumber, int numberOfParts, string[] missingParts)
		{
			this.ProcessID = processID;
			this.PartNumber = partNumber;
			this.NumberOfParts = numberOfParts;
			this.MissingParts = missingParts;
		}
		#endregion Constructors
		#endregion Methods
	}
	/// <summary>
	/// This class defines the elements in regards the email properties for a host.
	/// </summary>
	public class HostPropertyList : List<HostProperty>
	{
		#region Methods
		#region Constructors
		public HostPropertyList()
			: base()
		{
		}
		#endregion Constructors
		#endregion Methods
	}
	public class HostProperty
	{
		#region Properties
		/// <summary>
		/// Stays -1 until a caller assigns a real ID.
		/// </summary>
		public Int32 HostID = -1;
		public String HostEmailAddress = "";
		public String EncryptionKey = "";
		public String Notes = "";
		#endregion Properties
		#region Methods
		#region Constructors
		public HostProperty()
			: base()
		{
		}
		#endregion Constructors
		#endregion Methods
	}
}
