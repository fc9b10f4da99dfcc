/*
 * Declares the delegate types the client windows use for responses and events. Each response
 * delegate passes the sender and a list of request objects of a single kind, such as drive,
 * directory, file, rename or encryption key requests, so a handler gets a whole batch at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using com.torratia.filetransfer;
using com.torratia.filetransfer.custom;
using com.torratia.filetransfer.requestobjects;


namespace com.torratia.eftp.client.windows
{
    public delegate void DriveResponseEvent(object source, List<DriveRequest> args);
    public delegate void DirectoryResponseEvent(object source, List<DirectoryRequest> args);
    public delegate void FileRequestResponseEvent(object source, List<FileRequest> args);
    public delegate void FilePutRequestResponseEvent(object source, List<FilePutRequest> args);
    public delegate void FileMoveRequestResponseEvent(object source, List<FileMoveRequest> args);
    public delegate void FileCopyRequestResponseEvent(object source, List<FileCopyRequest> args);
    public delegate void FileDeleteResponseEvent(object source, List<FileDeleteRequest> args);
    public delegate void FileFindRequestResponseEvent(object source, List<FileFindRequest> args);
    public delegate void MakeDirectoryResponseEvent(object source, List<MakeDirectoryRequest> args);
    public delegate void RemoveDirectoryResponseEvent(object source, List<RemoveDirectoryRequest> args);
    public delegate void RenameRequestResponseEvent(object source, List<RenameRequest> args);
    public delegate void EncryptionKeyRequestResponseEvent(object source, List<EncryptionKeyRequest> args);

    /// <summary>
    /// Carries attachment details through the listener's AttachmentEventArgs rather than a request
    /// list.
    /// </summary>
    public delegate void AttachmentHandlingEvent(object source, emaillistener.AttachmentEventArgs args);

	/// <summary>
	/// Three-way kind for text input: Directory, File, or Unknown when it is neither.
	/// </summary>
	public enum TextInputType { Directory, File, Unknown };

    public delegate void MultipartReceivedEvent(object source, MultipartArgs args);

    public delegate void IncludeSizesChangeEvent(Object source, EventArgs args);

    public delegate void DiagnoseChangeEvent(Object source, DiagnoseEventArgs args);
}
