/*
 * Holds a request name, a starting directory and a list of SearchObject entries, each storing a
 * name, a path and a raw path as given; the constructor sets the name and creates an empty list.
 */
using System.Collections.Generic;

namespace com.torratia.filetransfer.requestobjects
{
	public class FileFindRequest : RequestBase
	{
		public string StartingDirectory;
		public List<SearchObject> Directories;
		

		public FileFindRequest(string name)
		{
			this.Name = name;
			// The list starts empty rather than null, so callers can add entries straight away.
			this.Directories = new List<SearchObject>();
		}

		public class SearchObject
		{
			public string FileDirectoryName;
			public string FileDirectoryPath;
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
