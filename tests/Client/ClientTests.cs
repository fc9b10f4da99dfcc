using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using com.torratia.eftp.client;
using com.torratia.eftp.client.controls;
using com.torratia.eftp.client.windows;
using com.torratia.emaillibrary;
using com.torratia.filetransfer;
using com.torratia.filetransfer.custom.requestobjects;
using com.torratia.filetransfer.requestobjects;
using Xunit;
using Settings = com.torratia.eftp.client.Properties.Settings;

namespace com.torratia.tests.client
{
    /// <summary>
    /// The client's own rules: queue states and persistence, node tags, requests built from a
    /// selection in the trees.
    /// </summary>
    public class ClientTests
    {
        private static object Call(object target, string method, params object[] args)
        {
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                if (m.Name == method && m.GetParameters().Length == args.Length)
                {
                    try { return m.Invoke(target, args); }
                    catch (TargetInvocationException ex) { throw ex.InnerException; }
                }
            throw new MissingMethodException(method);
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static QueueListItem Item(string id, NodeStatusType status, FileTransferWindow.DirectoryControlType side)
        {
            QueueListItem item = new QueueListItem();
            item.ProcessID = id;
            item.ActionTarget = side;
            item.RequestObjectType = RequestObjectTypeEnum.DirectoryRequest;
            item.QueueItemDescription = "List directory " + id;
            item.QueueItemStatus = status;
            return item;
        }

        [Fact]
        public void QueueItem_EndTimeIsStampedOnlyWhenTheRequestEnds()
        {
            QueueListItem item = Item("a", NodeStatusType.Pending, FileTransferWindow.DirectoryControlType.Remote);
            Assert.Equal("Pending", item.Text);
            Assert.True(item.SuccessMarkDateTime > DateTime.Now.AddMonths(6));

            item.QueueItemStatus = NodeStatusType.Failed;
            Assert.Equal("Failed", item.Text);
            Assert.True(item.SuccessMarkDateTime <= DateTime.Now);
        }

        [Fact]
        public void QueueList_PendingJobs_EmptyFilterMeansEverySide()
        {
            QueueList queue = new QueueList();
            queue.AddItem(Item("a", NodeStatusType.Success, FileTransferWindow.DirectoryControlType.Remote));
            queue.AddItem(Item("b", NodeStatusType.Pending, FileTransferWindow.DirectoryControlType.Local));

            Assert.True(queue.PendingJobs(new List<FileTransferWindow.DirectoryControlType>()));
            Assert.True(queue.PendingJobs(new List<FileTransferWindow.DirectoryControlType> { FileTransferWindow.DirectoryControlType.Local }));
            Assert.False(queue.PendingJobs(new List<FileTransferWindow.DirectoryControlType> { FileTransferWindow.DirectoryControlType.Remote }));
            Assert.Equal("1 pending, 1 done, 0 failed", queue.GetQueuedListStatusDescription());
        }

        [Fact]
        public void Queue_IsPersistedAndRestoredWithItsStates()
        {
            QueueListItem done = Item("a", NodeStatusType.Pending, FileTransferWindow.DirectoryControlType.Remote);
            done.QueueItemStatus = NodeStatusType.Success;
            done.QueueItemMessage = "3 files";
            QueueListItem upload = Item("b", NodeStatusType.Pending, FileTransferWindow.DirectoryControlType.Local);
            upload.RequestObjectType = RequestObjectTypeEnum.FilePutRequest;

            XmlDocument saved = new XmlDocument();
            saved.LoadXml(FileTransferWindow.SerializeQueue(new List<QueueListItem> { done, upload }).OuterXml);
            List<QueueListItem> restored = FileTransferWindow.DeserializeQueue(saved);

            Assert.Equal(2, restored.Count);
            Assert.Equal("a", restored[0].ProcessID);
            Assert.Equal(NodeStatusType.Success, restored[0].QueueItemStatus);
            Assert.Equal("Success", restored[0].Text);
            Assert.Equal("List directory a", restored[0].QueueItemDescription);
            Assert.Equal(done.SubItems[2].Text, restored[0].SubItems[2].Text);
            Assert.Equal("3 files", restored[0].SubItems[5].Text);
            Assert.Equal(NodeStatusType.Pending, restored[1].QueueItemStatus);
            Assert.Equal(RequestObjectTypeEnum.FilePutRequest, restored[1].RequestObjectType);
            Assert.Equal(FileTransferWindow.DirectoryControlType.Local, restored[1].ActionTarget);
            Assert.Empty(FileTransferWindow.DeserializeQueue(new XmlDocument()));
        }

        [Fact]
        public void UpdateQueueItem_EndsTheItemWithTheReplysResult()
        {
            using (FileTransferWindow window = new FileTransferWindow())
            {
                QueueList queue = Field<QueueList>(window, "queueList1");
                queue.AddItem(Item("ok", NodeStatusType.Pending, FileTransferWindow.DirectoryControlType.Remote));
                queue.AddItem(Item("no", NodeStatusType.Pending, FileTransferWindow.DirectoryControlType.Remote));
                queue.AddItem(Item("old", NodeStatusType.Pending, FileTransferWindow.DirectoryControlType.Remote));

                window.UpdateQueueItem("ok", ResultType.Success, "", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                window.UpdateQueueItem("no", ResultType.Failed, "Access denied", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                window.UpdateQueueItem("old", ResultType.Canceled, "Canceled due to another request", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                window.UpdateQueueItem("unknown", ResultType.Failed, "x", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);
                // a finished request keeps its result (a later "canceled due to another request" doesn't touch it)
                window.UpdateQueueItem("ok", ResultType.Failed, "Canceled due to another request", com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess);

                Assert.Equal(NodeStatusType.Success, queue.FindItem("ok").QueueItemStatus);
                Assert.Equal("", queue.FindItem("ok").SubItems[5].Text);
                Assert.Equal(NodeStatusType.Failed, queue.FindItem("no").QueueItemStatus);
                Assert.Equal("Access denied", queue.FindItem("no").SubItems[5].Text);
                Assert.Equal(NodeStatusType.Canceled, queue.FindItem("old").QueueItemStatus);
                Assert.False(queue.PendingJobs(new List<FileTransferWindow.DirectoryControlType>()));
                Assert.Null(queue.FindItem("unknown"));
            }
        }

        [Fact]
        public void NodeTag_KeepsEveryPartAndStartsClear()
        {
            using (Directories directories = new Directories())
            {
                TreeNode node = new TreeNode("docs");
                Assert.Equal(NodeStatusType.Clear, (NodeStatusType)Call(directories, "GetNodeStatus", node));

                Call(directories, "SetNodeFileDirectoryType", new object[] { node, FileDirectoryType.Directory });
                Call(directories, "SetNodeProcessID", new object[] { node, "p1" });
                Call(directories, "SetNodeProcessID", new object[] { node, "p2" });
                Call(directories, "SetNodeProcessID", new object[] { node, "p1" });
                Call(directories, "SetNodeStatus", new object[] { node, NodeStatusType.Pending });
                Call(directories, "SetNodeIsRoot", new object[] { node, true });

                Assert.StartsWith("Directory|p1:p2|", (string)node.Tag);
                Assert.Equal(NodeStatusType.Pending, (NodeStatusType)Call(directories, "GetNodeStatus", node));
                Assert.True((bool)Call(directories, "GetNodeIsRoot", node));
                Assert.Equal(FileDirectoryType.Directory, (FileDirectoryType)Call(directories, "GetNodeFileDirectoryType", node));

                Call(directories, "RemoveNodeProcessID", new object[] { node, "ALL" });
                Assert.StartsWith("Directory||", (string)node.Tag);
                Assert.Equal(NodeStatusType.Pending, (NodeStatusType)Call(directories, "GetNodeStatus", node));
            }
        }

        [Fact]
        public void UploadOfASelection_QueuesOnePutPerNodeAndMarksTheDropFolderPending()
        {
            Persist savedData = Program.EmailData;
            Program.EmailData = new Persist();
            try
            {
                using (FileTransferWindow window = new FileTransferWindow())
                {
                    IntPtr handle = window.Handle;
                    Directories remote = Field<Directories>(window, "directories1");
                    remote.DirectoryControl = FileTransferWindow.DirectoryControlType.Remote;
                    remote.Initialize(window);

                    TreeNode drop = new TreeNode("in") { Name = @"C:\srv\in" };
                    TreeNode file = new TreeNode("a.txt") { Name = "/tmp/a.txt" };
                    TreeNode folder = new TreeNode("docs") { Name = "/tmp/docs" };
                    Call(remote, "SetNodeFileDirectoryType", new object[] { drop, FileDirectoryType.Directory });
                    Call(remote, "SetNodeFileDirectoryType", new object[] { file, FileDirectoryType.File });
                    Call(remote, "SetNodeFileDirectoryType", new object[] { folder, FileDirectoryType.Directory });

                    Assert.True((bool)Call(remote, "LocalToRemote", drop, new List<TreeNode> { file, folder }));

                    List<QueueListItem> puts = window.GetQueueListItems(RequestObjectTypeEnum.FilePutRequest);
                    Assert.Equal(2, puts.Count);
                    Assert.Equal(@"Upload /tmp/a.txt to C:\srv\in", puts[0].QueueItemDescription);
                    Assert.Equal(@"Upload /tmp/docs to C:\srv\in", puts[1].QueueItemDescription);
                    // no account chosen: the request can't be mailed and ends Failed with the reason
                    Assert.Equal(NodeStatusType.Failed, puts[0].QueueItemStatus);
                    Assert.Equal("No email account selected", puts[0].SubItems[5].Text);
                    Assert.StartsWith("Directory|" + puts[0].ProcessID + ":" + puts[1].ProcessID + "|", (string)drop.Tag);
                    Assert.Equal(remote.ProcessIDs, new List<string> { puts[0].ProcessID, puts[1].ProcessID });
                }
            }
            finally
            {
                Program.EmailData = savedData;
            }
        }

        [Fact]
        public void RequestMail_CarriesTheRequestTheServerReads()
        {
            Persist savedData = Program.EmailData;
            int savedAccount = Settings.Default.LastUsedEmailAccount;
            string savedTarget = Settings.Default.LastRecipientEmailAddress;
            Program.EmailData = new Persist();
            try
            {
                Persist.EmailAccountsRow row = Program.EmailData.EmailAccounts.AddEmailAccountsRow("client", "127.0.0.1", "eftpclient", "eftpclient1", "IMAP", 143, false,
                    "eftpclient@localhost", "127.0.0.1", 25, 0, false, "", "", "New", null, null);
                Settings.Default.LastUsedEmailAccount = row.ID;
                Settings.Default.LastRecipientEmailAddress = "eftpserver@localhost";

                using (FileTransferWindow window = new FileTransferWindow())
                {
                    IntPtr handle = window.Handle;
                    RequestBuilder builder = new RequestBuilder();
                    DirectoryRequest request = new DirectoryRequest("HOME", "id-1");
                    request.IncludeChildDirectories = true;
                    builder.AddDirectoryRequest(request);

                    string error;
                    TorraTiaMailMessage message = window.BuildRequestMessage(builder, false, null, out error);

                    Assert.Null(error);
                    Assert.Equal(Constants.FileTransferSubject, message.Subject);
                    ResponseHandler parsed = new ResponseHandler();
                    parsed.Initialize(message.Body, message);
                    Assert.Single(parsed.DirectoryRequests);
                    Assert.Equal("id-1", parsed.DirectoryRequests[0].ID);
                    Assert.Equal("HOME", parsed.DirectoryRequests[0].Path);
                    Assert.True(parsed.DirectoryRequests[0].IncludeChildDirectories);

                    Settings.Default.LastRecipientEmailAddress = "";
                    Assert.Null(window.BuildRequestMessage(builder, false, null, out error));
                    Assert.Equal("No target selected", error);
                }
            }
            finally
            {
                Program.EmailData = savedData;
                Settings.Default.LastUsedEmailAccount = savedAccount;
                Settings.Default.LastRecipientEmailAddress = savedTarget;
            }
        }

        [Fact]
        public void Reply_IsHandedToTheRemoteTreeAndEndsItsQueueItem()
        {
            using (FileTransferWindow window = new FileTransferWindow())
            {
                IntPtr handle = window.Handle;
                Directories remote = Field<Directories>(window, "directories1");
                QueueList queue = Field<QueueList>(window, "queueList1");
                remote.ProcessIDs.Add("list-1");
                queue.AddItem(Item("list-1", NodeStatusType.Pending, FileTransferWindow.DirectoryControlType.Remote));

                DirectoryRequest listing = new DirectoryRequest("/srv/home", "list-1");
                listing.Result = ResultType.Success;
                listing.Response = "Directory listed: /srv/home";
                listing.LicenseState = com.torratia.emaillistener.Licensing.LicenseStateEnum.FullAccess;
                listing.ChildDirectories = new List<DirectoryRequest> { new DirectoryRequest("/srv/home/docs") };
                FileRequest file = new FileRequest("/srv/home/a.txt");
                file.Name = "/srv/home/a.txt";
                listing.Files = new List<FileRequest> { file };
                RequestBuilder reply = new RequestBuilder();
                reply.AddDirectoryRequest(listing);

                TorraTiaMailMessage message = new TorraTiaMailMessage("eftpserver@localhost", "eftpclient@localhost");
                message.Subject = Constants.FileTransferSubject;
                message.Body = reply.ToXML(false).OuterXml;
                Assert.Null(FileTransferWindow.ParseReply(message));   // a request is not a reply

                message.Subject = Constants.FileTransferReplySubject;
                Call(window, "RaiseResponseEvents", FileTransferWindow.ParseReply(message));
                Application.DoEvents();

                TreeView tree = Field<TreeView>(remote, "treeFolder");
                Assert.Equal("/srv/home", tree.Nodes[0].Name);
                Assert.Equal(new[] { "/srv/home/docs", "/srv/home/a.txt" }, new[] { tree.Nodes[0].Nodes[0].Name, tree.Nodes[0].Nodes[1].Name });
                Assert.Equal(NodeStatusType.Success, queue.FindItem("list-1").QueueItemStatus);
                Assert.Equal("Directory listed: /srv/home", queue.FindItem("list-1").SubItems[5].Text);
                Assert.Empty(remote.ProcessIDs);
            }
        }

        [Fact]
        public void RefusedFolderRename_WithAServerPath_EndsFailedKeepsTheOldNameAndTheTreeGoesOn()
        {
            using (FileTransferWindow window = new FileTransferWindow())
            {
                IntPtr handle = window.Handle;
                window.ShowInTaskbar = false;   // the refusal goes to the queue, not to a message box
                Directories remote = Field<Directories>(window, "directories1");
                QueueList queue = Field<QueueList>(window, "queueList1");
                TreeView tree = Field<TreeView>(remote, "treeFolder");
                // the node as the rename left it: renamed at once, waiting for the reply
                TreeNode node = new TreeNode("stuff") { Name = "/srv/home/stuff" };
                Call(remote, "SetNodeFileDirectoryType", new object[] { node, FileDirectoryType.Directory });
                Call(remote, "SetNodeProcessID", new object[] { node, "ren-1" });
                tree.Nodes.Add("/srv/home", "/srv/home").Nodes.Add(node);
                tree.SelectedNode = node;
                remote.ProcessIDs.Add("ren-1");
                queue.AddItem(Item("ren-1", NodeStatusType.Pending, FileTransferWindow.DirectoryControlType.Remote));

                RenameRequest rename = new RenameRequest(FileDirectoryType.Directory, "/srv/home/docs", "/srv/home/stuff");
                rename.ID = "ren-1";
                rename.Result = ResultType.Failed;
                rename.Response = "Failed, Permission denied (Dir_Rename)";
                rename.LicenseState = com.torratia.emaillistener.Licensing.LicenseStateEnum.Evaluation;
                RequestBuilder reply = new RequestBuilder();
                reply.AddRenameRequest(rename);
                TorraTiaMailMessage message = new TorraTiaMailMessage("eftpserver@localhost", "eftpclient@localhost");
                message.Subject = Constants.FileTransferReplySubject;
                message.Body = reply.ToXML(false).OuterXml;

                Call(window, "RaiseResponseEvents", FileTransferWindow.ParseReply(message));
                Application.DoEvents();

                Assert.Equal(NodeStatusType.Failed, queue.FindItem("ren-1").QueueItemStatus);
                Assert.Equal("Failed, Permission denied (Dir_Rename)", queue.FindItem("ren-1").SubItems[5].Text);
                Assert.Equal("/srv/home/docs", node.Name);
                Assert.Equal("docs (Failed)", node.Text);
                Assert.Empty(remote.ProcessIDs);

                // the remote tree goes on working: Home clears it and its listing fills it
                tree.Nodes.Clear();
                DirectoryRequest listing = new DirectoryRequest("/srv/home", "home-1");
                listing.Result = ResultType.Success;
                listing.ChildDirectories = new List<DirectoryRequest> { new DirectoryRequest("/srv/home/docs") };
                listing.Files = new List<FileRequest>();
                reply = new RequestBuilder();
                reply.AddDirectoryRequest(listing);
                message.Body = reply.ToXML(false).OuterXml;
                remote.ProcessIDs.Add("home-1");
                queue.AddItem(Item("home-1", NodeStatusType.Pending, FileTransferWindow.DirectoryControlType.Remote));
                Call(window, "RaiseResponseEvents", FileTransferWindow.ParseReply(message));
                Application.DoEvents();

                Assert.Equal("/srv/home", tree.Nodes[0].Name);
                Assert.Equal("/srv/home/docs", tree.Nodes[0].Nodes[0].Name);
            }
        }

        [Fact]
        public void SaveData_WhenTheAccountsFileCannotBeWritten_KeepsThePasswordsPlain()
        {
            Persist savedData = Program.EmailData;
            string folder = Path.Combine(Path.GetTempPath(), "eftpclient-" + Guid.NewGuid().ToString("N"));
            // a folder stands where the accounts file goes, so writing it fails
            Directory.CreateDirectory(Path.Combine(folder, "Accounts.dat"));
            FieldInfo[] files = new[] { "_dataFolder", "EmailAccountsDataFile", "QueueListStorageFile" }
                .Select(name => typeof(Program).GetField(name, BindingFlags.Static | BindingFlags.NonPublic)).ToArray();
            object[] savedFiles = files.Select(f => f.GetValue(null)).ToArray();
            files[0].SetValue(null, folder);
            files[1].SetValue(null, Path.Combine(folder, "Accounts.dat"));
            files[2].SetValue(null, Path.Combine(folder, "QueueListStorage.dat"));
            Program.EmailData = new Persist();
            try
            {
                Persist.EmailAccountsRow row = Program.EmailData.EmailAccounts.AddEmailAccountsRow("client", "127.0.0.1", "eftpclient", "eftpclient1", "IMAP", 143, false,
                    "eftpclient@localhost", "127.0.0.1", 25, 0, false, "", "", "New", null, null);

                Program.SaveData(true);

                Assert.Equal("eftpclient1", row.EmailPassword);
            }
            finally
            {
                for (int i = 0; i < files.Length; i++)
                    files[i].SetValue(null, savedFiles[i]);
                Program.EmailData = savedData;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LocalFolderCopiedIntoItsOwnSubfolder_IsLeftAsItWas()
        {
            string folder = Path.Combine(Path.GetTempPath(), "eftpcopy-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            try
            {
                // as the local tree copies a folder dropped on its own subfolder
                SystemIOHelper.DirectoryCopy(folder, Path.Combine(folder, "sub", Path.GetFileName(folder)));

                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(folder, "sub")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LocalCopyOfAFolderThatIsGone_IsReported()
        {
            string folder = Path.Combine(Path.GetTempPath(), "eftpcopy-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // the local tree's paste or drop of a folder removed since it was copied
                Assert.ThrowsAny<IOException>(() => SystemIOHelper.DirectoryCopy(Path.Combine(folder, "gone"), Path.Combine(folder, "copy")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
