using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using com.torratia.common.controls;
using com.torratia.eftp.client.controls;
using com.torratia.eftp.client.windows;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using com.torratia.filetransfer;
using com.torratia.filetransfer.custom.data;
using com.torratia.filetransfer.requestobjects;
using MailKit.Net.Pop3;
using MimeKit;
using Xunit;
using static com.torratia.emaillistener.Licensing;
using Right = com.torratia.filetransfer.Permissions.TransferPermissionType;

namespace com.torratia.tests.filetransfer
{
    /// <summary>
    /// The whole way: a client mailbox mails requests to the server mailbox, the listener (with the
    /// file-transfer plug-in installed from its package, as the server monitor does) carries them
    /// out in a temporary folder and replies, and the client reads the reply.
    /// </summary>
    public class FileTransferMailTests
    {
        private const string PRODUCT = "EFTP Server";
        private const string SERVER = "eftpfiles";
        private const string CLIENT = "eftpclient";

        [Fact]
        public void RequestsMailedToTheServerAreCarriedOutAndAnswered()
        {
            string root = Path.Combine(Path.GetTempPath(), "h006mail_" + Guid.NewGuid().ToString("N"));
            string home = Path.Combine(root, "home");
            string open = Path.Combine(root, "public");
            Directory.CreateDirectory(Path.Combine(home, "sub"));
            Directory.CreateDirectory(Path.Combine(home, "gone"));
            Directory.CreateDirectory(Path.Combine(home, "tree", "deep"));
            Directory.CreateDirectory(open);
            foreach (string name in new[] { "a.txt", "c.txt", "m.txt", "r.txt", "d.txt", Path.Combine("gone", "x.txt"), Path.Combine("tree", "t1.txt"), Path.Combine("tree", "deep", "t2.txt") })
                File.WriteAllText(Path.Combine(home, name), "content of " + name);
            File.WriteAllText(Path.Combine(open, "keep.txt"), "keep");
            byte[] putBytes = new byte[3000];
            new Random(6).NextBytes(putBytes);
            string local = Path.Combine(root, "local");
            Directory.CreateDirectory(local);
            File.WriteAllBytes(Path.Combine(local, "p.bin"), putBytes);
            string[] listedAtStart = Directory.GetFiles(home).OrderBy(f => f).ToArray();

            string savedSettings = File.Exists(Permissions.FileTransferSettings) ? File.ReadAllText(Permissions.FileTransferSettings) : null;
            string installRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), PRODUCT);
            List<string> foldersBefore = Directory.Exists(installRoot) ? Directory.GetDirectories(installRoot).ToList() : new List<string>();
            try
            {
                EmptyMailbox(SERVER);

                ProcessEmail processEmail = StartServer();
                // a new account gets the default "*" row through the host's hook
                object defaults;
                string defaultsError;
                Assert.True(processEmail.CreateDefaultExtensionHandlingPermissions(99, out defaults, out defaultsError), defaultsError);
                Assert.Single(((PropertyData)defaults).EmailAddress.Select("EmailAccountID=99 AND EmailAddress='*'"));
                // after the plug-in read the permissions file (other runs may write that file too)
                WritePermissions(home, open);
                Assert.True(processEmail.FileTransferHandlerExist);
                Assert.Contains(processEmail.PropertiesWindows, window => window is com.torratia.filetransfer.custom.FileTransferSettingsWindow);

                // the client's requests: every kind, one outside the home directory
                string id = Guid.NewGuid().ToString("N");
                RequestBuilder requests = new RequestBuilder();
                requests.AddDirectoryRequest(new DirectoryRequest("HOME", id + "list"));
                requests.AddDriveRequest(new DriveRequest(id + "drives"));
                FilePutRequest put = new FilePutRequest("p.bin") { ID = id + "put", SourcePath = Path.Combine(local, "p.bin"), Destination = home };
                put.AttachmentFilePathList.Add(new AttachmentFilePathObject(Path.Combine(local, "p.bin"), "p.bin"));
                requests.AddFilePutRequest(put);
                requests.AddFileGetRequest(new FileRequest("a.txt") { ID = id + "get", SourcePath = Path.Combine(home, "a.txt"), Destination = local });
                requests.AddFileGetRequest(new FileRequest("tree") { ID = id + "gettree", SourcePath = Path.Combine(home, "tree"), Destination = local, TransferType = FileDirectoryType.Directory });
                requests.AddFileGetRequest(new FileRequest("passwd") { ID = id + "outside", SourcePath = "/etc/passwd", Destination = local });
                requests.AddFileCopyRequest(new FileCopyRequest(Path.Combine(home, "c.txt")) { ID = id + "copy", Destination = Path.Combine(home, "c2.txt") });
                requests.AddFileMoveRequest(new FileMoveRequest(Path.Combine(home, "m.txt")) { ID = id + "move", Destination = Path.Combine(home, "sub") });
                requests.AddRenameRequest(new RenameRequest(FileDirectoryType.File, Path.Combine(home, "r.txt"), Path.Combine(home, "r2.txt")) { ID = id + "rename" });
                requests.AddDeleteRequest(new FileDeleteRequest(Path.Combine(home, "d.txt")) { ID = id + "delete" });
                requests.AddMakeDirectoryRequest(new MakeDirectoryRequest(Path.Combine(home, "made")) { ID = id + "mkdir" });
                requests.AddRemoveDirectoryRequest(new RemoveDirectoryRequest(Path.Combine(home, "gone")) { ID = id + "rmdir" });
                requests.AddFileFindRequest(new FileFindRequest("*.txt") { ID = id + "find", StartingDirectory = home });
                SendRequest(CLIENT, requests, Path.Combine(local, "p.bin"));

                // another address: the default "*" row (listing of its folder only) applies
                RequestBuilder stranger = new RequestBuilder();
                stranger.AddDirectoryRequest(new DirectoryRequest("HOME", id + "strangerlist") { ReplyDestination = CLIENT + "@localhost" });
                stranger.AddDeleteRequest(new FileDeleteRequest(Path.Combine(open, "keep.txt")) { ID = id + "strangerdelete", ReplyDestination = CLIENT + "@localhost" });
                SendRequest("eftpserver", stranger, null);

                WaitForMessages(SERVER, 2);
                CheckServerAccount(processEmail);

                List<ResponseHandler> replies = ReadReplies(id, 2);
                Dictionary<string, RequestBase> results = replies.SelectMany(AllRequests).ToDictionary(r => r.ID);
                LicenseStateEnum licence = results[id + "list"].LicenseState;
                Assert.NotEqual(LicenseStateEnum.NoAccess, licence);

                DirectoryRequest listing = (DirectoryRequest)results[id + "list"];
                Assert.Equal(ResultType.Success, listing.Result);
                Assert.Equal(home, listing.Path);
                Assert.Equal(listedAtStart, listing.Files.Select(f => f.Name).OrderBy(f => f).ToArray());
                Assert.Equal(new[] { "gone", "sub", "tree" }, listing.ChildDirectories.Select(d => Path.GetFileName(d.Path)).OrderBy(d => d).ToArray());
                Assert.Equal(ResultType.Success, results[id + "drives"].Result);
                Assert.NotEmpty(((DriveRequest)results[id + "drives"]).Drives);

                Assert.Equal(ResultType.Success, results[id + "put"].Result);
                Assert.Equal(putBytes, File.ReadAllBytes(Path.Combine(home, "p.bin")));
                FileRequest get = (FileRequest)results[id + "get"];
                Assert.Equal(ResultType.Success, get.Result);
                Assert.Equal("content of a.txt", File.ReadAllText(get.AttachmentFilePathList.Single().FilePath));
                // a folder: its tree as DirectoryStructure, its files attached under their server paths
                FileRequest tree = (FileRequest)results[id + "gettree"];
                Assert.Equal(ResultType.Success, tree.Result);
                List<FileDirectoryInfo> directories = new List<FileDirectoryInfo>();
                List<FileDirectoryInfo> files = new List<FileDirectoryInfo>();
                XMLHelper.ExtractDirectoryFilesfromXML(tree.DirectoryStructure, ref directories, ref files);
                Assert.Equal(Path.Combine(home, "tree", "deep"), directories.Single().Name);
                Assert.Equal(Path.Combine(home, "tree", "deep", "t2.txt"), directories.Single().ChildFiles.Single().Name);
                Assert.Equal(Path.Combine(home, "tree", "t1.txt"), files.Single().Name);
                Assert.Equal(new[] { "content of " + Path.Combine("tree", "deep", "t2.txt"), "content of " + Path.Combine("tree", "t1.txt") },
                    tree.AttachmentFilePathList.OrderBy(a => a.FileName).Select(a => File.ReadAllText(a.FilePath)).ToArray());
                Assert.Equal(ResultType.Failed, results[id + "outside"].Result);
                Assert.Empty(((FileRequest)results[id + "outside"]).AttachmentFilePathList);

                Assert.Equal(ResultType.Success, results[id + "copy"].Result);
                Assert.Equal("content of c.txt", File.ReadAllText(Path.Combine(home, "c2.txt")));
                Assert.True(File.Exists(Path.Combine(home, "c.txt")));
                Assert.Equal(ResultType.Success, results[id + "move"].Result);
                Assert.True(File.Exists(Path.Combine(home, "sub", "m.txt")) && !File.Exists(Path.Combine(home, "m.txt")));
                Assert.Equal(ResultType.Success, results[id + "rename"].Result);
                Assert.True(File.Exists(Path.Combine(home, "r2.txt")) && !File.Exists(Path.Combine(home, "r.txt")));
                Assert.Equal(ResultType.Success, results[id + "delete"].Result);
                Assert.False(File.Exists(Path.Combine(home, "d.txt")));
                FileFindRequest find = (FileFindRequest)results[id + "find"];
                Assert.Contains(find.Directories, f => f.FileDirectoryPathRaw == Path.Combine(home, "gone", "x.txt"));

                // creating and removing directories: done with a full licence, refused while evaluating
                bool fullAccess = licence == LicenseStateEnum.FullAccess;
                Assert.Equal(fullAccess ? ResultType.Success : ResultType.Failed, results[id + "mkdir"].Result);
                Assert.Equal(fullAccess, Directory.Exists(Path.Combine(home, "made")));
                Assert.Equal(fullAccess ? ResultType.Success : ResultType.Failed, results[id + "rmdir"].Result);
                Assert.Equal(!fullAccess, Directory.Exists(Path.Combine(home, "gone")));

                // the other address: its default folder is listed, the delete is refused
                Assert.Equal(ResultType.Success, results[id + "strangerlist"].Result);
                Assert.Equal(open, ((DirectoryRequest)results[id + "strangerlist"]).Path);
                Assert.Equal(ResultType.Failed, results[id + "strangerdelete"].Result);
                Assert.True(File.Exists(Path.Combine(open, "keep.txt")));
            }
            finally
            {
                StopServer(installRoot, foldersBefore, savedSettings);
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void AFileLargerThanTheAttachmentSizeComesInPartsAndIsPutTogether()
        {
            string root = Path.Combine(Path.GetTempPath(), "h016parts_" + Guid.NewGuid().ToString("N"));
            string home = Path.Combine(root, "home");
            string local = Path.Combine(root, "local");
            Directory.CreateDirectory(home);
            Directory.CreateDirectory(local);
            byte[] bytes = new byte[2500];
            new Random(16).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(home, "big"), bytes);
            string savedSettings = File.Exists(Permissions.FileTransferSettings) ? File.ReadAllText(Permissions.FileTransferSettings) : null;
            string installRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), PRODUCT);
            List<string> foldersBefore = Directory.Exists(installRoot) ? Directory.GetDirectories(installRoot).ToList() : new List<string>();
            try
            {
                EmptyMailbox(SERVER);
                ProcessEmail processEmail = StartServer();
                WritePermissions(home, root);

                // a 2500-byte file asked for with at most 1000 bytes an email: three replies of one part each
                string id = Guid.NewGuid().ToString("N");
                RequestBuilder requests = new RequestBuilder();
                requests.AddFileGetRequest(new FileRequest("big") { ID = id, SourcePath = Path.Combine(home, "big"), Destination = local, EmailAttachmentSizeInBytes = 1000 });
                SendRequest(CLIENT, requests, null);
                WaitForMessages(SERVER, 1);
                CheckServerAccount(processEmail);
                ResponseHandler[] replies = ReadReplies(id, 3).OrderByDescending(r => r.FileRequests.Single().PartNumber).ToArray();
                Assert.Equal(new[] { 3, 2, 1 }, replies.Select(r => r.FileRequests[0].PartNumber).ToArray());
                Assert.All(replies, r => Assert.Equal(3, r.FileRequests[0].NumberOfParts));
                Assert.All(replies, r => Assert.InRange(new FileInfo(r.FileRequests[0].AttachmentFilePathList.Single().FilePath).Length, 1, 1000));

                // the client, parts in reverse order: progress per part, then the file at the destination
                using (FileTransferWindow window = new FileTransferWindow())
                {
                    IntPtr handle = window.Handle;
                    BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    Directories localTree = (Directories)typeof(FileTransferWindow).GetField("directoriesLocal", flags).GetValue(window);
                    QueueList queue = (QueueList)typeof(FileTransferWindow).GetField("queueList1", flags).GetValue(window);
                    MethodInfo raise = typeof(FileTransferWindow).GetMethod("RaiseResponseEvents", flags);
                    typeof(FileTransferWindow).GetField("processEmail", flags).SetValue(window, new ProcessEmail());
                    localTree.AttachmentReceiving += (AttachmentHandlingEvent)Delegate.CreateDelegate(typeof(AttachmentHandlingEvent), window, "directories_AttachmentReceiving");
                    localTree.ProcessIDs.Add(id);
                    queue.AddItem(new QueueListItem { ProcessID = id, QueueItemStatus = com.torratia.eftp.client.NodeStatusType.Pending });

                    raise.Invoke(window, new object[] { replies[0] });
                    Assert.Equal("1 of 3 parts received [#1,2 Missing]", queue.FindItem(id).SubItems[5].Text);
                    raise.Invoke(window, new object[] { replies[1] });
                    Assert.Equal("2 of 3 parts received [#1 Missing]", queue.FindItem(id).SubItems[5].Text);
                    Assert.False(File.Exists(Path.Combine(local, "big")));
                    raise.Invoke(window, new object[] { replies[2] });
                    Assert.Equal(com.torratia.eftp.client.NodeStatusType.Success, queue.FindItem(id).QueueItemStatus);
                    Assert.Equal("Sent in 3 parts", queue.FindItem(id).SubItems[5].Text);
                    Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(local, "big")));

                    // a reply of the transfer already put together is not applied again
                    raise.Invoke(window, new object[] { replies[2] });
                    Assert.Equal("Sent in 3 parts", queue.FindItem(id).SubItems[5].Text);
                }
            }
            finally
            {
                StopServer(installRoot, foldersBefore, savedSettings);
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// The server as the monitor starts it: packages installed, plug-ins loaded, and the licence
        /// state the monitor reports for the plug-in on a machine in its evaluation.
        /// </summary>
        private static ProcessEmail StartServer()
        {
            foreach (string package in new[] { "EFTP_Server_CoreExtensions.eftp", "EFTP_Server_FileTransferExtensions.eftp" })
            {
                bool restart;
                string error;
                Assert.True(PlugInHelper.InstallPlugin(Path.Combine(ExtensionHandlerBase.PlugInFolderPath, package), PRODUCT, out restart, out error), error);
            }
            ProcessEmail processEmail = new ProcessEmail();
            processEmail.Initialize(PRODUCT);
            processEmail.LicenseComponentInitiated(null, new Licensing(LicenseStateEnum.Evaluation) { ComponentID = FileTransfer.ID });
            return processEmail;
        }

        /// <summary>
        /// The server's account with the File Transfer rule, checked once; the replies leave
        /// through the outbox.
        /// </summary>
        private static void CheckServerAccount(ProcessEmail processEmail)
        {
            Persist data = new Persist();
            Persist.EmailAccountsRow account = data.EmailAccounts.AddEmailAccountsRow("Files", "127.0.0.1", SERVER, SERVER + "1", "POP", 110, false,
                SERVER + "@localhost", "127.0.0.1", 25, 0, false, SERVER, SERVER + "1", "New", null, null);
            Persist.FiltersRow filter = data.Filters.AddFiltersRow("File Transfer", account, true, (int)FilterMatchConditionType.MatchAll, 0);
            data.FilterMatchChoices.AddFilterMatchChoicesRow(filter, (int)FilterListEnum.Subject, (int)ComparisonEnum.Equals, Constants.FileTransferSubject);
            data.ActionMatchChoices.AddActionMatchChoicesRow(filter, (int)ActionValues.ActionListEnum.FileTransfer, "", "", 0);
            string checkError;
            processEmail.CheckEmail(ref data, account.ID, true, true, out checkError);
            Assert.True(string.IsNullOrEmpty(checkError), checkError);
            processEmail.SendSavedMessagesAsync(processEmail.LoadEmailsFromDisk());
        }

        /// <summary>
        /// The install folders a test added go again, and the permissions file is as it was.
        /// </summary>
        private static void StopServer(string installRoot, List<string> foldersBefore, string savedSettings)
        {
            foreach (string folder in (Directory.Exists(installRoot) ? Directory.GetDirectories(installRoot) : new string[0]).Except(foldersBefore))
            {
                bool restart;
                string error;
                PlugInHelper.UnInstallPlugin(folder, PRODUCT, out restart, out error);
            }
            if (savedSettings != null)
                File.WriteAllText(Permissions.FileTransferSettings, savedSettings);
            else
                File.Delete(Permissions.FileTransferSettings);
            Permissions.LoadData();
        }

        /// <summary>
        /// eftpclient@localhost: home directory with every right; "*": the public folder, listing only.
        /// </summary>
        private static void WritePermissions(string home, string open)
        {
            PropertyData data = Permissions.FileTransferData;
            data.Clear();
            Permissions.LoadData();
            data.Clear();
            foreach (Right right in Enum.GetValues(typeof(Right)))
                data.Permission.AddPermissionRow((int)right, right.ToString(), "File");
            PropertyData.DirectoriesRow clientHome = data.Directories.AddDirectoriesRow(data.EmailAddress.AddEmailAddressRow(0, CLIENT + "@localhost"), home, true);
            foreach (Right right in Enum.GetValues(typeof(Right)))
                data.EmailAddressPermissions.AddEmailAddressPermissionsRow(clientHome, data.Permission.FindByID((int)right));
            PropertyData.DirectoriesRow defaultHome = data.Directories.AddDirectoriesRow(data.EmailAddress.AddEmailAddressRow(0, "*"), open, true);
            data.EmailAddressPermissions.AddEmailAddressPermissionsRow(defaultHome, data.Permission.FindByID((int)Right.Dir_Retrieve));
            string error;
            Assert.True(data.Save(out error), error);
        }

        private static void SendRequest(string fromMailbox, RequestBuilder requests, string attachment)
        {
            TorraTiaMailMessage message = new TorraTiaMailMessage(fromMailbox + "@localhost", SERVER + "@localhost");
            message.Subject = Constants.FileTransferSubject;
            message.Body = requests.ToXML(false).OuterXml;
            if (attachment != null)
                message.AddFileAttachment(attachment);
            Chilkat.MailMan mailMan = new Chilkat.MailMan();
            mailMan.SmtpHost = "127.0.0.1";
            mailMan.SmtpPort = 25;
            Assert.True(mailMan.SendEmail(message), mailMan.LastErrorText);
        }

        private static Pop3Client Connect(string mailbox)
        {
            Pop3Client client = new Pop3Client();
            client.Connect("127.0.0.1", 110, MailKit.Security.SecureSocketOptions.None);
            client.Authenticate(mailbox, mailbox + "1");
            return client;
        }

        private static void EmptyMailbox(string mailbox)
        {
            using (Pop3Client client = Connect(mailbox))
            {
                if (client.Count > 0)
                    client.DeleteMessages(0, client.Count);
                client.Disconnect(true);
            }
        }

        private static void WaitForMessages(string mailbox, int count)
        {
            for (int i = 0; i < 60; i++)
            {
                using (Pop3Client client = Connect(mailbox))
                {
                    if (client.Count >= count)
                        return;
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// The replies to this run (other helpers share the client mailbox), read as the client
        /// reads them: TorraTiaMailMessage (attachments saved) and ResponseHandler.
        /// </summary>
        private static List<ResponseHandler> ReadReplies(string id, int count)
        {
            List<ResponseHandler> replies = new List<ResponseHandler>();
            for (int attempt = 0; attempt < 120 && replies.Count < count; attempt++)
            {
                Thread.Sleep(500);
                using (Pop3Client client = Connect(CLIENT))
                {
                    for (int i = 0; i < client.Count; i++)
                    {
                        MimeMessage mime = client.GetMessage(i);
                        if (mime.Subject != Constants.FileTransferReplySubject || mime.TextBody == null || !mime.TextBody.Contains(id))
                            continue;
                        Chilkat.Email email = new Chilkat.Email();
                        email.Load(mime);
                        TorraTiaMailMessage message = new TorraTiaMailMessage(email);
                        ResponseHandler reply = new ResponseHandler();
                        reply.Initialize(message.Body, message);
                        replies.Add(reply);
                        client.DeleteMessage(i);
                    }
                    client.Disconnect(true);
                }
            }
            Assert.Equal(count, replies.Count);
            return replies;
        }

        private static IEnumerable<RequestBase> AllRequests(ResponseHandler reply)
        {
            return reply.DirectoryRequests.Cast<RequestBase>().Concat(reply.DriveRequests).Concat(reply.FilePutRequests)
                .Concat(reply.FileRequests).Concat(reply.FileCopyRequests).Concat(reply.FileMoveRequests).Concat(reply.RenameRequests)
                .Concat(reply.FileDeleteRequests).Concat(reply.MakeDirectoryRequests).Concat(reply.RemoveDirectoryRequests)
                .Concat(reply.FileFindRequests).Concat(reply.EncryptionKeyRequests);
        }
    }
}
