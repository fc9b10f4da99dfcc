using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using com.torratia.filetransfer.requestobjects;
using static com.torratia.emaillistener.Licensing;

namespace com.torratia.filetransfer
{
    /// <summary>
    /// The file-transfer plug-in the listener loads: on a filter's transfer action it reads the
    /// requests from the email, carries each out on this machine within the sender's permissions,
    /// and replies with the results and the requested files. It also answers the host's request
    /// for an account's default permissions.
    /// </summary>
    [PlugIn(Author = "TorraTia.com", Name = "File Transfer", Description = "Carries out file transfer requests received by email", ID = "21147961-4E76-4769-A510-8CE93AB8D5E5")]
    public class FileTransfer : ActionExtensionBase
    {
        public static string ID = "21147961-4E76-4769-A510-8CE93AB8D5E5";

        /// <summary>
        /// The smallest maximum attachment size a client may choose.
        /// </summary>
        public static long MinimumAttachmentSizeInBytes = 100000;

        private ProcessEmail processEmail;

        public override event ActionExtensionReplyEvent ActionExtensionReply;

        public override void Subscribe(object host)
        {
            try
            {
                processEmail = (ProcessEmail)host;
                processEmail.FileTransferActionHandling += new EventDelegates.FileTransferActionHandlingEvent(processEmail_FileTransferActionHandling);
                processEmail.ExtensionSetDefaultPermissionsHandling += new EventDelegates.ExtensionSetDefaultPermissions(Permissions.CreateDefaultPermissions);
                Permissions.LoadData();
            }
            catch (Exception ex)
            {
                LogHandler.Log("FileTransfer", "Error", ex.ToString());
            }
        }

        /// <summary>
        /// The transfer handles no attachment content types of its own.
        /// </summary>
        public override List<string> SupportedMIMETypes()
        {
            return new List<string>();
        }

        /// <summary>
        /// The licence state the host found for this plug-in.
        /// </summary>
        private LicenseStateEnum LicenseState
        {
            get
            {
                PlugInAttribute plugIn = processEmail.ExtensionsLoaded == null ? null : processEmail.ExtensionsLoaded.FirstOrDefault(p => string.Equals(p.ID, ID, StringComparison.OrdinalIgnoreCase));
                return plugIn == null ? LicenseStateEnum.NoAccess : plugIn.LicenseState;
            }
        }

        void processEmail_FileTransferActionHandling(object source, FileTransferActionArgs args)
        {
            ExtensionReplyArgs replyArgs = new ExtensionReplyArgs();
            try
            {
                TorraTiaMailMessage message = args.Message;
                string body = message.Body ?? "";
                string metaData = "";
                int metaDataEnd = body.IndexOf(ResponseHandler.MetaDataEndTag, StringComparison.Ordinal);
                int metaDataStart = body.IndexOf(ResponseHandler.MetaDataStartTag, StringComparison.Ordinal);
                if (metaDataStart >= 0 && metaDataEnd > metaDataStart)
                    metaData = body.Substring(metaDataStart, metaDataEnd + ResponseHandler.MetaDataEndTag.Length - metaDataStart);

                ResponseHandler requests = new ResponseHandler();
                requests.Initialize(body, message);

                string from = message.FromAddress;
                LicenseStateEnum licenseState = LicenseState;
                RequestBuilder reply = new RequestBuilder();
                List<AttachmentFilePathObject> files = new List<AttachmentFilePathObject>();

                Run(requests.DirectoryRequests, request => new DirectoryList().Process(request, from, licenseState), reply.AddDirectoryRequest);
                Run(requests.DriveRequests, request => new DriveList().Process(request, from, licenseState), reply.AddDriveRequest);
                Run(requests.FilePutRequests, request =>
                {
                    new FilePut().Process(request, from, licenseState);
                    request.AttachmentFilePathList = new List<AttachmentFilePathObject>();
                }, reply.AddFilePutRequest);
                Run(requests.MakeDirectoryRequests, request => new MakeDirectory().Process(request, from, licenseState), reply.AddMakeDirectoryRequest);
                Run(requests.FileCopyRequests, request => new FileCopy().Process(request, from, licenseState), reply.AddFileCopyRequest);
                Run(requests.FileMoveRequests, request => new FileMove().Process(request, from, licenseState), reply.AddFileMoveRequest);
                Run(requests.RenameRequests, request => new RenameFile().Process(request, from, licenseState), reply.AddRenameRequest);
                // a file sent in parts: part 1 goes with this reply, the others each in a reply of their own
                Dictionary<FileRequest, List<AttachmentFilePathObject>> multipart = new Dictionary<FileRequest, List<AttachmentFilePathObject>>();
                Run(requests.FileRequests, request =>
                {
                    new FileList().Process(request, from, licenseState, args.MaximumAttachmentSize);
                    if (request.NumberOfParts > 0)
                    {
                        multipart.Add(request, request.AttachmentFilePathList);
                        request.AttachmentFilePathList = request.AttachmentFilePathList.Take(1).ToList();
                    }
                    files.AddRange(request.AttachmentFilePathList);
                }, reply.AddFileGetRequest);
                Run(requests.FileFindRequests, request => new FindFileName().Process(request, from, licenseState), reply.AddFileFindRequest);
                Run(requests.FileDeleteRequests, request => new FileDelete().Process(request, from, licenseState), reply.AddDeleteRequest);
                Run(requests.RemoveDirectoryRequests, request => new RemoveDirectory().Process(request, from, licenseState), reply.AddRemoveDirectoryRequest);
                foreach (EncryptionKeyRequest request in requests.EncryptionKeyRequests)
                {
                    request.LicenseState = licenseState;
                    if (licenseState != LicenseStateEnum.NoAccess && Permissions.AllowEncryptionKeyRetrieval)
                    {
                        request.EncryptionKey = Permissions.EncryptionKey;
                        request.Result = ResultType.Success;
                    }
                    else
                    {
                        request.EncryptionKey = null;
                        request.Result = ResultType.Failed;
                        request.Response = "Encryption key retrieval is not allowed.";
                    }
                    reply.AddEncryptionKeyRequest(request);
                }

                FileTransferReturnArgs returnArgs = new FileTransferReturnArgs();
                returnArgs.ReturnData = reply.ToXML(false);
                returnArgs.ReplyTemplate = FileTransferReply.TemplateName;
                returnArgs.MaximumAttachmentSize = args.MaximumAttachmentSize;
                returnArgs.SubjectGUID = args.SubjectGUID;
                returnArgs.CancelReplyEmail = args.CancelReplyEmail;
                returnArgs.DeleteRequestingEmail = requests.DeleteRequestResponseEmails;
                args.DeleteRequestingEmail = returnArgs.DeleteRequestingEmail;

                string replyTo = from;
                RequestBase first = AllRequests(requests).FirstOrDefault(r => !string.IsNullOrEmpty(r.ReplyDestination));
                if (first != null)
                    replyTo = first.ReplyDestination;

                string errorMessage = "";
                if (!returnArgs.CancelReplyEmail)
                    FileTransferReply.SendReply(processEmail, args, returnArgs, AllRequests(requests), metaData, files, replyTo, out errorMessage);
                foreach (KeyValuePair<FileRequest, List<AttachmentFilePathObject>> parts in multipart)
                {
                    for (int part = 2; part <= parts.Value.Count && !returnArgs.CancelReplyEmail && string.IsNullOrEmpty(errorMessage); part++)
                    {
                        parts.Key.PartNumber = part;
                        parts.Key.AttachmentFilePathList = new List<AttachmentFilePathObject> { parts.Value[part - 1] };
                        RequestBuilder partReply = new RequestBuilder();
                        partReply.AddFileGetRequest(parts.Key);
                        returnArgs.ReturnData = partReply.ToXML(false);
                        FileTransferReply.SendReply(processEmail, args, returnArgs, new RequestBase[] { parts.Key }, metaData, parts.Key.AttachmentFilePathList, replyTo, out errorMessage);
                    }
                    Directory.Delete(Path.GetDirectoryName(parts.Value[0].FilePath), true);
                }
                replyArgs.Success = string.IsNullOrEmpty(errorMessage);
                if (!replyArgs.Success)
                    replyArgs.ExtensionException = new Exception(errorMessage);
            }
            catch (Exception ex)
            {
                LogHandler.Log("FileTransfer", "Error", ex.ToString());
                replyArgs.Success = false;
                replyArgs.ExtensionException = ex;
            }
            if (ActionExtensionReply != null)
                ActionExtensionReply(this, replyArgs);
        }

        /// <summary>
        /// Carries out each request of a kind, then adds it, with its result, to the reply.
        /// </summary>
        private static void Run<T>(List<T> requests, Action<T> process, Action<T> addToReply)
        {
            foreach (T request in requests)
            {
                process(request);
                addToReply(request);
            }
        }

        private static IEnumerable<RequestBase> AllRequests(ResponseHandler requests)
        {
            return requests.DirectoryRequests.Cast<RequestBase>()
                .Concat(requests.DriveRequests).Concat(requests.FilePutRequests).Concat(requests.MakeDirectoryRequests)
                .Concat(requests.FileCopyRequests).Concat(requests.FileMoveRequests).Concat(requests.RenameRequests)
                .Concat(requests.FileRequests).Concat(requests.FileFindRequests).Concat(requests.FileDeleteRequests)
                .Concat(requests.RemoveDirectoryRequests).Concat(requests.EncryptionKeyRequests);
        }
    }
}
