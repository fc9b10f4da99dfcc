using System;

namespace com.torratia.filetransfer.requestobjects
{
	public class RenameRequest : RequestBase
	{
		public FileDirectoryType RenameTargetType;
		
		public string OriginalName
		{
			get 
			{ 
				if(RenameTargetType == FileDirectoryType.File)
				{
					// The server's paths use '\\' or '/'; with neither, the whole string is returned.
					return OriginalFullPath.Substring(OriginalFullPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
				}
				else
				{
					// A folder path may end in a separator: "C:\a\b\" and "/a/b" both give "b".
					var splitValues = OriginalFullPath.TrimEnd('\\', '/').Split('\\', '/');
					return splitValues[(splitValues.Length) - 1];
				}
			}
		}
		public string NewName
		{
			get
			{
				if (RenameTargetType == FileDirectoryType.File)
				{
					return NewFullPath.Substring(NewFullPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
				}
				else
				{
					// Same separators and trailing-separator rule as OriginalName.
					var splitValues = NewFullPath.TrimEnd('\\', '/').Split('\\', '/');
					return splitValues[(splitValues.Length) - 1];
				}
			}
		}
		public string OriginalFullPath;
		public string NewFullPath;

		public RenameRequest()
    	{}

		public RenameRequest(FileDirectoryType renameTargetType, string originalFullPath, string newFullPath)
		{
			this.RenameTargetType = renameTargetType;
			this.OriginalFullPath = originalFullPath;
			this.NewFullPath = newFullPath;
		}
		}
}
