using System.Collections.Generic;

namespace com.torratia.filetransfer.requestobjects
{
	/// <summary>
	/// Directories is not set by either constructor and stays null until assigned.
	/// </summary>
	public class FileFindRequest : RequestBase
	{
		public string StartingDirectory;
		public List<SearchObject> Directories;
		

		public FileFindRequest(string name)
		{
			this.Name = name;
		}

		public class SearchObject
		{
			public string FileDirectoryName;
			public string FileDirectoryPath;
			/// <summary>
			/// Kept alongside FileDirectoryPath; the constructor copies both as given without
			/// checking them.
			/// </summary>
			public string FileDirectoryPathRaw;

			public SearchObject(string fileDirectoryName, string fileDirectoryPath, string fileDirectoryPathRaw)
			{
				this.FileDirectoryName = fileDirectoryName;
				this.FileDirectoryPath = fileDirectoryPath;
				this.FileDirectoryPathRaw = fileDirectoryPathRaw;
			}

		}
	}
}
