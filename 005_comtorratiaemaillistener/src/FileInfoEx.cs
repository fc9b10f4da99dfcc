using System;
using System.IO;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Serialisable result of an extension request written to its reply file.
    /// </summary>
    [Serializable]
    public class FileInfoEx
    {
        public string FullName;
        public string Name;
        public bool Success;
        public string ErrorMessage;

        public FileInfoEx()
        {
        }

        public FileInfoEx(FileInfo fileInfo)
        {
            FullName = fileInfo.FullName;
            Name = fileInfo.Name;
        }
    }
}
