using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using com.torratia.emaillibrary;
using com.torratia.filetransfer.custom;
using com.torratia.filetransfer.requestobjects;
using static com.torratia.emaillistener.Licensing;
using TransferPermissionType = com.torratia.filetransfer.Permissions.TransferPermissionType;

namespace com.torratia.filetransfer
{
    /// <summary>
    /// What the executors share: every path is checked with Permissions.HavePermission against the
    /// sender's folders (and the licence state) before anything touches the disk, and each request
    /// gets its Result, Response and LicenseState set for the reply.
    /// </summary>
    public abstract class RequestExecutor
    {
        protected string FromEmailAddress;
        protected LicenseStateEnum LicenseState;

        protected void Begin(RequestBase request, string fromEmailAddress, LicenseStateEnum licenseState)
        {
            FromEmailAddress = fromEmailAddress;
            LicenseState = licenseState;
            request.LicenseState = licenseState;
            request.Result = ResultType.Success;
        }

        /// <summary>
        /// "HOME" stands for the address's home directory (it stays "HOME" when the address has none,
        /// so the refusal names the path the client asked for).
        /// </summary>
        protected string ResolvePath(string path)
        {
            if (string.Equals(path, "HOME", StringComparison.OrdinalIgnoreCase))
                return Permissions.GetHomeDirectory(FromEmailAddress) ?? path;
            return path;
        }

        protected bool Allowed(RequestBase request, bool isDirectory, TransferPermissionType permission, string path)
        {
            if (!string.IsNullOrEmpty(path) && Permissions.HavePermission(isDirectory ? "DIR" : "FILE", permission, FromEmailAddress, path, LicenseState))
                return true;
            Fail(request, string.Format("Permission denied ({0}): {1}", permission, path));
            return false;
        }

        protected static void Fail(RequestBase request, string response)
        {
            request.Result = ResultType.Failed;
            request.Response = response;
        }

        protected static void Succeed(RequestBase request, SystemIOHelper helper, string response)
        {
            request.Result = ResultType.Success;
            if (helper != null && helper.Results.Count > 0)
                response = string.Join("; ", helper.Results.Select(r => r.Key + r.Value).ToArray());
            request.Response = response;
        }

        protected static bool IsBlocked(string fileName)
        {
            string extension = Path.GetExtension(fileName).TrimStart('.');
            foreach (string blocked in FileTransferSettings.Default.BlockedExtensionTypes)
                if (string.Equals(blocked, extension, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        protected static string LeafName(string path)
        {
            return Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        }
    }

    /// <summary>
    /// Lists a directory: its child directories and files, nested when IncludeChildDirectories.
    /// </summary>
    public class DirectoryList : RequestExecutor
    {
        public void Process(DirectoryRequest request, string fromEmailAddress, LicenseStateEnum licenseState)
        {
            Begin(request, fromEmailAddress, licenseState);
            request.Path = ResolvePath(request.Path);
            if (!Allowed(request, true, TransferPermissionType.Dir_Retrieve, request.Path))
                return;
            try
            {
                DirectoryInfo directory = new DirectoryInfo(request.Path);
                if (!directory.Exists)
                {
                    Fail(request, "Directory not found: " + request.Path);
                    return;
                }
                request.ParentPath = directory.Parent != null ? directory.Parent.FullName : null;
                Load(request, directory, request.IncludeSize, request.IncludeChildDirectories);
                Succeed(request, null, "Directory listed: " + request.Path);
            }
            catch (Exception ex)
            {
                Fail(request, ex.Message);
            }
        }

        private static void Load(DirectoryRequest request, DirectoryInfo directory, bool includeSize, bool includeChildren)
        {
            request.LastModifiedDate = directory.LastWriteTime;
            request.ChildDirectories = new List<DirectoryRequest>();
            request.Files = new List<FileRequest>();
            foreach (DirectoryInfo child in directory.GetDirectories())
            {
                DirectoryRequest childRequest = new DirectoryRequest(child.FullName);
                childRequest.IncludeSize = includeSize;
                childRequest.IncludeChildDirectories = includeChildren;
                if (includeSize)
                    childRequest.Size = SystemIOHelper.DirectorySize(child);
                if (includeChildren)
                    Load(childRequest, child, includeSize, true);
                else
                {
                    childRequest.LastModifiedDate = child.LastWriteTime;
                    childRequest.ChildDirectories = new List<DirectoryRequest>();
                    childRequest.Files = new List<FileRequest>();
                }
                request.ChildDirectories.Add(childRequest);
            }
            foreach (FileInfo file in directory.GetFiles())
            {
                FileRequest fileRequest = new FileRequest(file.FullName);
                fileRequest.TransferType = FileDirectoryType.File;
                fileRequest.Size = file.Length;
                fileRequest.LastModifiedDate = file.LastWriteTime;
                request.Files.Add(fileRequest);
            }
            if (includeSize)
                request.Size = SystemIOHelper.DirectorySize(directory);
        }
    }

    /// <summary>
    /// Lists the server's drives, for an address that may list its home directory.
    /// </summary>
    public class DriveList : RequestExecutor
    {
        public void Process(DriveRequest request, string fromEmailAddress, LicenseStateEnum licenseState)
        {
            Begin(request, fromEmailAddress, licenseState);
            if (!Allowed(request, true, TransferPermissionType.Dir_Retrieve, Permissions.GetHomeDirectory(fromEmailAddress)))
                return;
            request.Drives = new List<DriveRequest.DriveInfo>();
            foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives())
                request.Drives.Add(new DriveRequest.DriveInfo(drive.Name));
            Succeed(request, null, request.Drives.Count + " drives");
        }
    }

    /// <summary>
    /// Renames a file or a directory.
    /// </summary>
    public class RenameFile : RequestExecutor
    {
        public void Process(RenameRequest request, string fromEmailAddress, LicenseStateEnum licenseState)
        {
            Begin(request, fromEmailAddress, licenseState);
            bool isDirectory = request.RenameTargetType == FileDirectoryType.Directory;
            TransferPermissionType permission = isDirectory ? TransferPermissionType.Dir_Rename : TransferPermissionType.File_Rename;
            if (!Allowed(request, isDirectory, permission, request.OriginalFullPath) || !Allowed(request, isDirectory, permission, request.NewFullPath))
                return;
            try
            {
                if (isDirectory)
                    Directory.Move(request.OriginalFullPath, request.NewFullPath);
                else
                    File.Move(request.OriginalFullPath, request.NewFullPath);
                Succeed(request, null, "Renamed to: " + request.NewFullPath);
            }
            catch (Exception ex)
            {
                Fail(request, ex.Message);
            }
        }
    }

    /// <summary>
    /// Get: hands the file, or every file of the folder, back as reply attachments. A folder's
    /// tree goes back as DirectoryStructure; its attachments are named by their full server path.
    /// </summary>
    public class FileList : RequestExecutor
    {
        public void Process(FileRequest request, string fromEmailAddress, LicenseStateEnum licenseState, long maximumAttachmentSize)
        {
            Begin(request, fromEmailAddress, licenseState);
            string source = ResolvePath(string.IsNullOrEmpty(request.SourcePath) ? request.Name : request.SourcePath);
            bool isDirectory = request.TransferType == FileDirectoryType.Directory;
            if (!Allowed(request, isDirectory, isDirectory ? TransferPermissionType.Dir_Retrieve : TransferPermissionType.File_Retrieve, source))
                return;
            request.AttachmentFilePathList = new List<AttachmentFilePathObject>();
            try
            {
                if (isDirectory)
                {
                    DirectoryInfo directory = new DirectoryInfo(source);
                    if (!directory.Exists)
                    {
                        Fail(request, "Directory not found: " + source);
                        return;
                    }
                    XmlDocument document = new XmlDocument();
                    XmlElement structure = document.CreateElement("DirectoryStructure");
                    document.AppendChild(structure);
                    AddDirectory(document, structure, directory, request);
                    request.DirectoryStructure = structure;
                    request.Name = directory.Name;
                }
                else
                {
                    FileInfo file = new FileInfo(source);
                    if (!file.Exists)
                    {
                        Fail(request, "File not found: " + source);
                        return;
                    }
                    request.Name = file.Name;
                    request.Size = file.Length;
                    request.LastModifiedDate = file.LastWriteTime;
                    request.AttachmentFilePathList.Add(new AttachmentFilePathObject(file.FullName, file.Name));
                }
                if (request.AttachmentFilePathList.Any(a => IsBlocked(a.FilePath)))
                {
                    request.AttachmentFilePathList.Clear();
                    Fail(request, "A requested file has a blocked extension.");
                    return;
                }
                long total = request.AttachmentFilePathList.Sum(a => new FileInfo(a.FilePath).Length);
                long limit = request.EmailAttachmentSizeInBytes > 0 && (maximumAttachmentSize <= 0 || request.EmailAttachmentSizeInBytes < maximumAttachmentSize) ? request.EmailAttachmentSizeInBytes : maximumAttachmentSize;
                // a file larger than the limit goes back in parts; a folder's files are refused
                if (limit > 0 && total > limit && !isDirectory)
                    Split(request, limit);
                else if (limit > 0 && total > limit)
                {
                    request.AttachmentFilePathList.Clear();
                    Fail(request, string.Format("The files ({0} bytes) exceed the maximum attachment size ({1} bytes).", total, limit));
                    return;
                }
                Succeed(request, null, request.NumberOfParts > 0 ? string.Format("Sent in {0} parts", request.NumberOfParts) : request.AttachmentFilePathList.Count + " file(s) attached");
            }
            catch (Exception ex)
            {
                request.AttachmentFilePathList.Clear();
                Fail(request, ex.Message);
            }
        }

        /// <summary>
        /// Cuts the file into parts of at most limit bytes, in a temporary folder named by the new
        /// multipart ID: the attachments become the parts, in order, each under the file's name.
        /// </summary>
        private static void Split(FileRequest request, long limit)
        {
            AttachmentFilePathObject file = request.AttachmentFilePathList[0];
            request.AttachmentFilePathList.Clear();
            request.MultiPartID = Guid.NewGuid().ToString("N");
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), request.MultiPartID)).FullName;
            byte[] buffer = new byte[limit];
            int read;
            using (FileStream input = File.OpenRead(file.FilePath))
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    string part = Path.Combine(folder, (request.AttachmentFilePathList.Count + 1).ToString());
                    using (FileStream output = File.Create(part))
                        output.Write(buffer, 0, read);
                    request.AttachmentFilePathList.Add(new AttachmentFilePathObject(part, file.FileName));
                }
            request.NumberOfParts = request.AttachmentFilePathList.Count;
            request.PartNumber = 1;
        }

        private static void AddDirectory(XmlDocument document, XmlElement parent, DirectoryInfo directory, FileRequest request)
        {
            foreach (DirectoryInfo child in directory.GetDirectories())
            {
                XmlElement element = document.CreateElement(Constants.c_NODE_DIRECTORY);
                element.SetAttribute(Constants.c_XML_NAME, child.FullName);
                element.SetAttribute(Constants.c_XML_TYPE, FileDirectoryType.Directory.ToString());
                element.SetAttribute(Constants.c_XML_MODIFIED, child.LastWriteTime.ToString("s"));
                if (request.IncludeSize)
                    element.SetAttribute(Constants.c_XML_SIZE, SystemIOHelper.DirectorySize(child).ToString());
                parent.AppendChild(element);
                AddDirectory(document, element, child, request);
            }
            foreach (FileInfo file in directory.GetFiles())
            {
                XmlElement element = document.CreateElement(Constants.c_NODE_FILE);
                element.SetAttribute(Constants.c_XML_NAME, file.FullName);
                element.SetAttribute(Constants.c_XML_TYPE, FileDirectoryType.File.ToString());
                element.SetAttribute(Constants.c_XML_MODIFIED, file.LastWriteTime.ToString("s"));
                element.SetAttribute(Constants.c_XML_SIZE, file.Length.ToString());
                parent.AppendChild(element);
                request.AttachmentFilePathList.Add(new AttachmentFilePathObject(file.FullName, file.FullName));
            }
        }
    }

    /// <summary>
    /// Find: the files and folders under StartingDirectory whose names match the wildcard pattern.
    /// </summary>
    public class FindFileName : RequestExecutor
    {
        public void Process(FileFindRequest request, string fromEmailAddress, LicenseStateEnum licenseState)
        {
            Begin(request, fromEmailAddress, licenseState);
            request.StartingDirectory = ResolvePath(request.StartingDirectory);
            if (!Allowed(request, false, TransferPermissionType.File_Find, request.StartingDirectory))
                return;
            try
            {
                request.Directories = new List<FileFindRequest.SearchObject>();
                string pattern = string.IsNullOrEmpty(request.Name) ? "*" : request.Name;
                foreach (string found in Directory.GetDirectories(request.StartingDirectory, pattern, SearchOption.AllDirectories).Concat(Directory.GetFiles(request.StartingDirectory, pattern, SearchOption.AllDirectories)))
                    request.Directories.Add(new FileFindRequest.SearchObject(Path.GetFileName(found), Path.GetDirectoryName(found), found));
                Succeed(request, null, request.Directories.Count + " found");
            }
            catch (Exception ex)
            {
                Fail(request, ex.Message);
            }
        }
    }

    /// <summary>
    /// Put: writes the request's attachments into Destination (a folder put keeps its tree under
    /// Destination/&lt;folder name&gt;).
    /// </summary>
    public class FilePut : RequestExecutor
    {
        public void Process(FilePutRequest request, string fromEmailAddress, LicenseStateEnum licenseState)
        {
            Begin(request, fromEmailAddress, licenseState);
            request.Destination = ResolvePath(request.Destination);
            bool isDirectory = request.TransferType == FileDirectoryType.Directory;
            if (!Allowed(request, isDirectory, isDirectory ? TransferPermissionType.Dir_Post : TransferPermissionType.File_Post, request.Destination))
                return;
            if (request.AttachmentFilePathList == null || request.AttachmentFilePathList.Count == 0)
            {
                Fail(request, "No files were attached.");
                return;
            }
            SystemIOHelper helper = new SystemIOHelper();
            List<string> failed = new List<string>();
            foreach (AttachmentFilePathObject attachment in request.AttachmentFilePathList)
            {
                string target = Target(request, attachment.FileName, isDirectory);
                if (IsBlocked(target))
                    failed.Add("blocked extension: " + target);
                else if (!Permissions.HavePermission(isDirectory ? "DIR" : "FILE", isDirectory ? TransferPermissionType.Dir_Post : TransferPermissionType.File_Post, FromEmailAddress, target, LicenseState))
                    failed.Add("permission denied: " + target);
                else if (File.Exists(target) && !request.OverWrite)
                    failed.Add("file exists: " + target);
                else
                {
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        helper.FileCopy(attachment.FilePath, target);
                    }
                    catch (Exception ex)
                    {
                        failed.Add(target + ": " + ex.Message);
                    }
                }
            }
            if (failed.Count > 0)
                Fail(request, string.Join("; ", failed.ToArray()));
            else
                Succeed(request, helper, "Files written");
        }

        private static string Target(FilePutRequest request, string attachmentName, bool isDirectory)
        {
            if (!isDirectory || string.IsNullOrEmpty(request.SourcePath) || !attachmentName.StartsWith(request.SourcePath, StringComparison.OrdinalIgnoreCase))
                return Path.Combine(request.Destination, LeafName(attachmentName.Replace('\\', Path.DirectorySeparatorChar)));
            string relative = attachmentName.Substring(request.SourcePath.Length).TrimStart('\\', '/').Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(request.Destination, LeafName(request.SourcePath.Replace('\\', Path.DirectorySeparatorChar)), relative);
        }
    }

    /// <summary>
    /// Copies a file (Destination is the full target path) or a folder on the server.
    /// </summary>
    public class FileCopy : RequestExecutor
    {
        public void Process(FileCopyRequest request, string fromEmailAddress, LicenseStateEnum licenseState)
        {
            Begin(request, fromEmailAddress, licenseState);
            bool isDirectory = request.CopyType == FileDirectoryType.Directory;
            TransferPermissionType permission = isDirectory ? TransferPermissionType.Dir_Copy : TransferPermissionType.File_Copy;
            if (!Allowed(request, isDirectory, permission, request.Name) || !Allowed(request, isDirectory, permission, request.Destination))
                return;
            try
            {
                SystemIOHelper helper = new SystemIOHelper();
                if (isDirectory)
                {
                    SystemIOHelper.DirectoryCopy(new DirectoryInfo(request.Name), new DirectoryInfo(request.Destination));
                    Succeed(request, null, "Copied Directory To: " + request.Destination);
                }
                else if (File.Exists(request.Destination) && !request.OverWrite)
                    Fail(request, "File exists: " + request.Destination);
                else
                {
                    helper.FileCopy(request.Name, request.Destination);
                    Succeed(request, helper, "Copied");
                }
            }
            catch (Exception ex)
            {
                Fail(request, ex.Message);
            }
        }
    }

    /// <summary>
    /// Moves a file or folder into the Destination folder.
    /// </summary>
    public class FileMove : RequestExecutor
    {
        public void Process(FileMoveRequest request, string fromEmailAddress, LicenseStateEnum licenseState)
        {
            Begin(request, fromEmailAddress, licenseState);
            bool isDirectory = request.MoveType == FileDirectoryType.Directory;
            string target = Path.Combine(request.Destination ?? "", LeafName(request.Name));
            TransferPermissionType permission = isDirectory ? TransferPermissionType.Dir_Rename : TransferPermissionType.File_Rename;
            if (!Allowed(request, isDirectory, permission, request.Name) || !Allowed(request, isDirectory, permission, target))
                return;
            try
            {
                SystemIOHelper helper = new SystemIOHelper();
                if (isDirectory)
                {
                    Directory.Move(request.Name, target);
                    Succeed(request, null, "Moved Directory To: " + target);
                }
                else if (File.Exists(target) && !request.OverWrite)
                    Fail(request, "File exists: " + target);
                else
                {
                    helper.FileMove(request.Name, target);
                    Succeed(request, helper, "Moved");
                }
            }
            catch (Exception ex)
            {
                Fail(request, ex.Message);
            }
        }
    }

    /// <summary>
    /// Creates the directory named by the request.
    /// </summary>
    public class MakeDirectory : RequestExecutor
    {
        public void Process(MakeDirectoryRequest request, string fromEmailAddress, LicenseStateEnum licenseState)
        {
            Begin(request, fromEmailAddress, licenseState);
            if (!Allowed(request, true, TransferPermissionType.Dir_Create, request.Name))
                return;
            try
            {
                SystemIOHelper helper = new SystemIOHelper();
                Directory.CreateDirectory(request.Name);
                helper.RecordCreatedDirectory(request.Name);
                Succeed(request, helper, "Created");
            }
            catch (Exception ex)
            {
                Fail(request, ex.Message);
            }
        }
    }

    /// <summary>
    /// Removes the directory named by the request, with its contents.
    /// </summary>
    public class RemoveDirectory : RequestExecutor
    {
        public void Process(RemoveDirectoryRequest request, string fromEmailAddress, LicenseStateEnum licenseState)
        {
            Begin(request, fromEmailAddress, licenseState);
            if (!Allowed(request, true, TransferPermissionType.Dir_Delete, request.Name))
                return;
            try
            {
                SystemIOHelper helper = new SystemIOHelper();
                helper.DeleteDirectory(request.Name);
                Succeed(request, helper, "Deleted");
            }
            catch (Exception ex)
            {
                Fail(request, ex.Message);
            }
        }
    }

    /// <summary>
    /// Deletes the file named by the request.
    /// </summary>
    public class FileDelete : RequestExecutor
    {
        public void Process(FileDeleteRequest request, string fromEmailAddress, LicenseStateEnum licenseState)
        {
            Begin(request, fromEmailAddress, licenseState);
            if (!Allowed(request, false, TransferPermissionType.File_Delete, request.Name))
                return;
            try
            {
                if (!File.Exists(request.Name))
                {
                    Fail(request, "File not found: " + request.Name);
                    return;
                }
                SystemIOHelper helper = new SystemIOHelper();
                helper.DeleteFile(request.Name);
                Succeed(request, helper, "Deleted");
            }
            catch (Exception ex)
            {
                Fail(request, ex.Message);
            }
        }
    }
}
