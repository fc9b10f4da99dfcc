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
					// With no backslash in the path, LastIndexOf returns -1 and the whole string
					// is returned.
					return OriginalFullPath.Substring(OriginalFullPath.LastIndexOf("\\") + 1);
				}
				else
				{
					var splitValues = OriginalFullPath.Split('\\');
					// A folder path is expected to end in a backslash, making the last split
					// element empty; "C:\a\b\" gives "b". Without the trailing backslash this
					// returns the parent folder instead.
					return splitValues[(splitValues.Length) - 2];
				}
			}
		}
		public string NewName
		{
			get
			{
				if (RenameTargetType == FileDirectoryType.File)
				{
					return NewFullPath.Substring(NewFullPath.LastIndexOf("\\") + 1);
				}
				else
				{
					var splitValues = NewFullPath.Split('\\');
					// Same trailing-backslash rule as OriginalName; a path with no backslash makes
					// the index -1 and throws.
					return splitValues[(splitValues.Length) - 2];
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
