using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.AccessControl;
using com.torratia.emaillibrary;
using System.Net.Mail;
using System.Xml;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using com.torratia.logginghandler;


namespace com.torratia.filetransfer
{
    public class SystemIOHelper
    {
        #region Windows Application Responses

        /// <summary>
        /// Results collect per instance as key and path pairs, keys acting as labels.
        /// </summary>
        private List<KeyValuePair<string, string>> CopyandMoveResults = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// What this instance did, one label and path per entry.
        /// </summary>
        public List<KeyValuePair<string, string>> Results
        {
            get { return CopyandMoveResults; }
        }

        public void FileCopy(string source, string destination)
        {
            File.Copy(source, destination, true);
            RecordCopiedFile(source, destination);
        }

        public void FileMove(string source, string destination)
        {
            if (File.Exists(destination))
                File.Delete(destination);
            File.Move(source, destination);
            RecordMovedFile(source, destination);
        }

        /// <summary>
        /// Writes the file from a stream to the specified destination.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="destination">The destination.</param>
        public static void WriteFile(Stream stream, string destination)
        {
            // The buffer size only sets the chunk length; any size gives the same output.
            const int size = 2048;
            byte[] bytes = new byte[size];
            // FileMode.Create truncates an existing destination, and FileShare.None keeps other
            // readers out until the write finishes.
            using (FileStream output = new FileStream(destination, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                int count;
                // Read may return fewer bytes than the buffer holds, so only count bytes are
                // written; a zero return ends the copy.
                while ((count = stream.Read(bytes, 0, size)) != 0)
                {
                    output.Write(bytes, 0, count);
                }
            }
        }

        /// <summary>
        /// Adds the directory security from FileName to users token.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        /// <param name="Account">The account.</param>
        /// <param name="Rights">The rights.</param>
        /// <param name="ControlType">Type of the control.</param>
        public static void AddDirectorySecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)
        {
            // Create a new DirectoryInfo object.
            DirectoryInfo dInfo = new DirectoryInfo(FileName);

            // Get a DirectorySecurity object that represents the current security settings.
            DirectorySecurity dSecurity = dInfo.GetAccessControl();

            // Add the FileSystemAccessRule to the security settings.
            dSecurity.AddAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));

            // Set the new access settings.
            dInfo.SetAccessControl(dSecurity);
        }

        /// <summary>
        /// Removes the directory security from FileName for a user token.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        /// <param name="Account">The account.</param>
        /// <param name="Rights">The rights.</param>
        /// <param name="ControlType">Type of the control.</param>
        public static void RemoveDirectorySecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)
        {
            // Create a new DirectoryInfo object.
            DirectoryInfo dInfo = new DirectoryInfo(FileName);

            // Get a DirectorySecurity object that represents the current security settings.
            DirectorySecurity dSecurity = dInfo.GetAccessControl();

            // Remove the FileSystemAccessRule from the security settings.
            dSecurity.RemoveAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));

            // Set the new access settings.
            dInfo.SetAccessControl(dSecurity);
        }

        /// <summary>
        /// Sizes the of the directory.
        /// </summary>
        /// <param name="directoryInfo">The directory info.</param>
        public static long DirectorySize(System.IO.DirectoryInfo directoryInfo)
        {
            // The total sums bytes across the whole tree; an unreadable subfolder throws instead
            // of being skipped, so no partial total is returned.
            long size = 0;

            // Add file sizes.

            System.IO.FileInfo[] fileInfoArray = directoryInfo.GetFiles();

            foreach (System.IO.FileInfo fileInfo in fileInfoArray) size += fileInfo.Length;

            // Add subdirectory sizes.

            System.IO.DirectoryInfo[] subDirectoryInfoArray = directoryInfo.GetDirectories();

            // Recursion depth follows folder depth; every nested file is counted once through its
            // own folder.
            foreach (System.IO.DirectoryInfo subDirectoryInfo in subDirectoryInfoArray) size += DirectorySize(subDirectoryInfo);

            // Return.

            return size;
        }
        #endregion

        #region Private Methods

        internal void RecordError(string message)
        {

            // The list is recreated if null so the error entry is never lost.
            if (CopyandMoveResults == null)
            {
                CopyandMoveResults = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
                CopyandMoveResults.Add(new KeyValuePair<string, string>("Error occurred: ", message));
            }
            else
            {
                CopyandMoveResults.Add(new KeyValuePair<string, string>("Error occurred: ", message));
            }
        }
        internal void DeleteDirectory(string directory)
        {
            Directory.Delete(directory, true);
            CopyandMoveResults.Add(new KeyValuePair<string, string>("Deleted Directory: ", directory));
            LogHandler.Log("FileTransfer", "Verbose", "Deleted Directory: " + directory);
        }
        internal void DeleteFile(string file)
        {
            File.Delete(file);
            CopyandMoveResults.Add(new KeyValuePair<string, string>("Deleted File: ", file));
            LogHandler.Log("FileTransfer", "Verbose", "Deleted File: " + file);
        }

        private void LogAttachmentProcessing(string[] values)
        {
            LogHandler.Log("FileTransfer", "Verbose", string.Format("Attachment Processing: {0}", values[0]));
        }
        internal void RecordCopiedFile(string source, string destination)
        {
            // An empty destination records the source path instead.
            if (destination == "")
                destination = source;

            if (CopyandMoveResults == null)
            {
                CopyandMoveResults = new List<KeyValuePair<string, string>>();
                CopyandMoveResults.Add(new KeyValuePair<string, string>("Copied File To: ", destination));
            }
            else
            {
                // A destination already recorded with the same key is not added twice.
                if (CopyandMoveResults.Count(o => o.Key == "Copied File To: " && o.Value == destination) == 0)
                {
                    CopyandMoveResults.Add(new KeyValuePair<string, string>("Copied File To: ", destination));
                }
            }
        }
        internal void RecordMovedFile(string source, string destination)
        {
            if (destination == "")
                destination = source;

            if (CopyandMoveResults == null)
            {
                CopyandMoveResults = new List<KeyValuePair<string, string>>();
                CopyandMoveResults.Add(new KeyValuePair<string, string>("Moved File To: ", destination));
            }
            else
            {
                // Same duplicate rule as for copied files, under the moved key.
                if (CopyandMoveResults.Count(o => o.Key == "Moved File To: " && o.Value == destination) == 0)
                {
                    CopyandMoveResults.Add(new KeyValuePair<string, string>("Moved File To: ", destination));
                }
            }
        }
        internal void RecordCreatedDirectory(string directory)
        {
            // On a null list the entry recorded differs from the one recorded on an existing list.
            if (CopyandMoveResults == null)
            {
                CopyandMoveResults = new List<KeyValuePair<string, string>>();
                CopyandMoveResults.Add(new KeyValuePair<string, string>("Directory Not Found: ", directory));
            }
            else
            {
                CopyandMoveResults.Add(new KeyValuePair<string, string>("Created Directory: ", directory));
            }
        }
        private void LogFileDifference(string updated, string replaced)
        {
            // Nothing is logged when both paths are equal.
            if (updated != replaced)
            {
                LogHandler.Log("FileTransfer", "Verbose", "Updated File will be moved: " + updated);
                LogHandler.Log("FileTransfer", "Verbose", "Replaces Sys:" + replaced);
            }
        }

        public static bool IsFileNameValid(string fileName, out string errorMessage)
        {
            try
            {
                // GetDirectoryName returns null for a root path, and the resulting exception is
                // reported as an invalid path.
                string directoryName = Path.GetDirectoryName(fileName);
                if (directoryName != "")
                {
                    Path.GetFullPath(directoryName);
                }
            }
            catch (Exception ex)
            {
                errorMessage = "Invalid Path: " + ex.Message;
                return false;
            }

            // Only the file name part is checked against invalid name characters; the folder part
            // is checked by GetFullPath above.
            if (Path.GetFileName(fileName).LastIndexOfAny(Path.GetInvalidFileNameChars()) > -1)
            {
                errorMessage = "Invalid file name.";
                return false;
            }

            errorMessage = "";
            return true;
        }
        public static bool IsDirectoryValid(string fullPath, out string errorMessage)
        {
            try
            {
                // GetFullPath throws on malformed paths, and its message becomes the error text.
                Path.GetFullPath(fullPath);
            }
            catch (Exception ex)
            {
                errorMessage = "Invalid Path: " + ex.Message;
                return false;
            }

            if (fullPath.LastIndexOfAny(Path.GetInvalidPathChars()) > -1)
            {
                errorMessage = "Invalid directory path";
                return false;
            }

            errorMessage = "";
            return true;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Deletes the files from inside of a List.
        /// </summary>
        /// <param name="attachmentItemFilePathList">The attachments.</param>
        public static void DeleteAttachments(List<AttachmentFilePathObject> attachmentItemFilePathList)
        {
            // A null list throws here; an empty list does nothing.
            if (attachmentItemFilePathList.Count > 0)
            {
                for (int i = 0; i < attachmentItemFilePathList.Count; i++)
                {                    
                    var file = attachmentItemFilePathList[i];

                    LogHandler.Log("FileTransfer", "Verbose", string.Format("Attachment Processing: {0}", file.FilePath));

                    // File.Delete does not throw when the file is already gone.
                    File.Delete(file.FilePath);
                }
            }

        }

        /// <summary>
        /// Saves the attachments to the folder location provided.
        /// </summary>
        /// <param name="attachmentItemFilePathList">The attachment item file path list.</param>
        /// <param name="destination">The destination.</param>
        /// <param name="allowOverwriting">if set to <c>true</c> [allow overwriting].</param>
        /// <param name="filesNotSaved">The files not saved.</param>
        public static bool SaveAttachments(List<AttachmentFilePathObject> attachmentItemFilePathList, string destination, bool allowOverwriting, out string[] filesNotSaved)
        {
            // The result is true when every attachment was moved.
            bool bSave = false;
            int index = 0;
            List<string> attachmentsFound = new List<string>();

            if (attachmentItemFilePathList.Count > 0)
            {
                for (; index < attachmentItemFilePathList.Count; index++)
                {
                    var file = attachmentItemFilePathList[index];

                    LogHandler.Log("FileTransfer", "Verbose", string.Format("Attachment Processing: {0}", file.FilePath));

                    // An empty destination keeps the full path the name already holds; otherwise
                    // the file name is placed in the destination folder.
                    var targetFilePath = string.IsNullOrEmpty(destination) ? file.FileName : Path.Combine(destination, Path.GetFileName(file.FileName));

                    // When a file exists and overwriting is off, the downloaded file stays where
                    // it is and only the target path is reported.
                    if (File.Exists(targetFilePath) == true)
                    {
                        if (allowOverwriting == false)
                        {
                            attachmentsFound.Add(targetFilePath);
                        }
                        else
                        {
                            // File.Move fails on an existing target, so the old file is deleted
                            // first.
                            File.Delete(targetFilePath);
                            File.Move(file.FilePath, targetFilePath);
                            bSave = true;
                        }
                    }
                    else
                    {
                        File.Move(file.FilePath, targetFilePath);
                        bSave = true;
                    }

                }
            }

            // Always assigned, empty when nothing was skipped.
            filesNotSaved = attachmentsFound.ToArray();
            return bSave && attachmentsFound.Count == 0;
        }

        public static void DirectoryCopy(DirectoryInfo source, DirectoryInfo target)
        {
            // Copying a folder onto itself or into one of its subfolders would loop forever through
            // its own new subfolders, so a case-insensitive match on full names returns at once.
            string sourcePrefix = source.FullName.TrimEnd(Path.DirectorySeparatorChar).ToLower() + Path.DirectorySeparatorChar;
            if (source.FullName.ToLower() == target.FullName.ToLower() || target.FullName.ToLower().StartsWith(sourcePrefix))
            {
                return;
            }

            // Check if the target directory exists, if not, create it.
            if (Directory.Exists(target.FullName) == false)
            {
                Directory.CreateDirectory(target.FullName);
            }

            // Copy each file into it's new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                // Existing files of the same name in the target are overwritten.
                fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
            }


            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // CreateSubdirectory returns the existing folder when it is already there, so
                // repeated copies merge into it.
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                DirectoryCopy(diSourceSubDir, nextTargetSubDir);
            }
        }
        public static void DirectoryCopy(string sourcePath, string targetPath)
        {
            try
            {
                // A failure part way through goes on to the caller, which reports the copy failed.
                DirectoryCopy(new DirectoryInfo(sourcePath), new DirectoryInfo(targetPath));
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Loads the directory files into a child node.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <param name="elemResponse">The elem response.</param>
        /// <param name="path">The path.</param>
        /// <param name="includeSubdirectories">if set to <c>true</c> [include subdirectories].</param>
        /// <param name="includeSize">if set to <c>true</c> [include size].</param>
        public static void LoadDirectoryFilesIntoNode(XmlDocument xmlDocument, ref XmlElement elemResponse, string path, bool includeSubdirectories, bool includeSize)
        {
            List<string> itemsFound = new List<string>();
            // Unreadable folders are logged and skipped inside GetAllFilesInDirectory, so the
            // listing may be partial.
            GetAllFilesInDirectory(ref itemsFound, path, includeSubdirectories);


            if (itemsFound.Count > 0)
            {
                for (int i = 0; i < itemsFound.Count; i++)
                {
                    var filePath = itemsFound[i];

                    Debug.WriteLine(filePath);
                    var directoryElement = xmlDocument.CreateElement("DirFilesFound");
                    directoryElement.SetAttribute("value", filePath);

                    if (includeSize == true)
                    {
                        // The size is read again at listing time, so a file removed in between
                        // throws here.
                        directoryElement.SetAttribute("size", new FileInfo(filePath).Length.ToString());
                    }


                    elemResponse.AppendChild(directoryElement);
                }
            }

        }

        /// <summary>
        /// Gets all files in directory.
        /// </summary>
        /// <param name="filesFound">The files found.</param>
        /// <param name="path">The path.</param>
        /// <param name="includeSubdirectories">if set to <c>true</c> [include subdirectories].</param>
        public static void GetAllFilesInDirectory(ref List<string> filesFound, string path, bool includeSubdirectories)
        {
            try
            {
                // A missing path adds nothing and raises no error.
                if (Directory.Exists(path))
                {
                    // Files of this folder come before those of its subfolders, giving a
                    // depth-first order.
                    filesFound.AddRange(Directory.GetFiles(path));

                    if (includeSubdirectories == true)
                    {
                        foreach (string subDirectory in Directory.GetDirectories(path))
                        {
                            GetAllFilesInDirectory(ref filesFound, subDirectory, true);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                LogHandler.Log("FileTransfer", "Error", string.Format("An error occurred in [GetAllFilesInDirectory]:. Error Message: {0}.", e.Message));
            }
        }

        /// <summary>
        /// Creates the directories.
        /// </summary>
        /// <param name="directories">The directories.</param>
        /// <param name="errorMessage">The error message.</param>
        public static bool CreateDirectories(List<FileDirectoryInfo> directories, out string errorMessage)
        {
            var bCreate = true;
            errorMessage = "";

            foreach (var directory in directories)
            {
                // Each entry's Name is the full path of a folder to create.
                var fullPath = directory.Name;
                try
                {
                    if (Directory.Exists(fullPath) == false)
                        Directory.CreateDirectory(fullPath);
                }
                catch (Exception ex)
                {
                    errorMessage += fullPath + ": " + ex.Message + "\r";
                    bCreate = false;
                }
            }

            // True when every folder exists afterwards; errorMessage lists the ones that failed.
            return bCreate;
        }
        #endregion
    }
}
