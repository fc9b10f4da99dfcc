using System.Collections.Generic;
using System.Linq;
using com.torratia.emaillibrary;
using com.torratia.filetransfer;
using com.torratia.filetransfer.requestobjects;
using Xunit;
using static com.torratia.emaillistener.Licensing;

namespace com.torratia.tests.filetransfer
{
    /// <summary>
    /// What RequestBuilder writes is what ResponseHandler reads, for requests and for replies.
    /// </summary>
    public class RequestFormatTests
    {
        [Fact]
        public void EveryRequestKindReadsBackAsWritten()
        {
            RequestBuilder builder = new RequestBuilder();
            DirectoryRequest listing = new DirectoryRequest("/srv/home", "d1") { IncludeSize = true, IncludeChildDirectories = true };
            listing.Result = ResultType.Failed;
            listing.Response = "why";
            listing.LicenseState = LicenseStateEnum.Evaluation;
            DirectoryRequest child = new DirectoryRequest("/srv/home/sub") { Size = 7, ChildDirectories = new List<DirectoryRequest>(), Files = new List<FileRequest> { new FileRequest("/srv/home/sub/x.txt") { Size = 3 } } };
            listing.ChildDirectories = new List<DirectoryRequest> { child };
            listing.Files = new List<FileRequest> { new FileRequest("/srv/home/a.txt") { Size = 5 } };
            builder.AddDirectoryRequest(listing);
            DriveRequest drives = new DriveRequest("d2") { Drives = new List<DriveRequest.DriveInfo> { new DriveRequest.DriveInfo { Name = "/", TotalSize = 9 } } };
            builder.AddDriveRequest(drives);
            FilePutRequest put1 = new FilePutRequest("p.bin") { ID = "p1", SourcePath = @"C:\p.bin", Destination = "/srv/home", OverWrite = true };
            put1.AttachmentFilePathList.Add(new AttachmentFilePathObject("/local/p.bin", "p.bin"));
            builder.AddFilePutRequest(put1);
            builder.AddFilePutRequest(new FilePutRequest("q.bin") { ID = "p2", Destination = "/srv/home", TransferType = FileDirectoryType.Directory });
            builder.AddFileGetRequest(new FileRequest("/srv/home/a.txt") { ID = "g1", SourcePath = "/srv/home/a.txt", Destination = @"C:\in", EmailAttachmentSizeInBytes = 1000 });
            builder.AddFileCopyRequest(new FileCopyRequest("/srv/home/c") { ID = "c1", Destination = "/srv/home/c2", CopyType = FileDirectoryType.Directory, OverWrite = true });
            builder.AddFileMoveRequest(new FileMoveRequest("/srv/home/m") { ID = "m1", Destination = "/srv/home/sub" });
            builder.AddDeleteRequest(new FileDeleteRequest("/srv/home/d") { ID = "x1" });
            builder.AddRemoveDirectoryRequest(new RemoveDirectoryRequest("/srv/home/rd") { ID = "r1" });
            builder.AddMakeDirectoryRequest(new MakeDirectoryRequest("/srv/home/md") { ID = "k1" });
            builder.AddRenameRequest(new RenameRequest(FileDirectoryType.File, "/srv/home/o", "/srv/home/n") { ID = "n1" });
            FileFindRequest find = new FileFindRequest("*a*") { ID = "f1", StartingDirectory = "/srv/home" };
            find.Directories.Add(new FileFindRequest.SearchObject("a.txt", "/srv/home", "/srv/home/a.txt"));
            builder.AddFileFindRequest(find);
            builder.AddEncryptionKeyRequest(new EncryptionKeyRequest { ID = "e1", EncryptionKey = "secret" });

            TorraTiaMailMessage message = new TorraTiaMailMessage();
            message.SetFromAddress("client@localhost");
            message.AttachmentFilePathList = new List<AttachmentFilePathObject> { new AttachmentFilePathObject("/tmp/saved.bin", "p.bin"), new AttachmentFilePathObject("/tmp/other", "other") };
            ResponseHandler reader = new ResponseHandler();
            reader.Initialize("<TorraTiaMetaData>client</TorraTiaMetaData>" + builder.ToXML(true).OuterXml, message);

            DirectoryRequest readListing = reader.DirectoryRequests.Single();
            Assert.Equal(new object[] { "d1", "/srv/home", true, true, ResultType.Failed, "why", LicenseStateEnum.Evaluation, "client@localhost" },
                new object[] { readListing.ID, readListing.Path, readListing.IncludeSize, readListing.IncludeChildDirectories, readListing.Result, readListing.Response, readListing.LicenseState, readListing.ReplyDestination });
            Assert.Equal("/srv/home/sub/x.txt", readListing.ChildDirectories.Single().Files.Single().Name);
            Assert.Equal(7, readListing.ChildDirectories.Single().Size);
            Assert.Equal(5, readListing.Files.Single().Size);
            Assert.Equal(9, reader.DriveRequests.Single().Drives.Single().TotalSize);
            // the put names its attachment; flags are read per request, not carried over
            Assert.Equal("/tmp/saved.bin", reader.FilePutRequests[0].AttachmentFilePathList.Single().FilePath);
            Assert.True(reader.FilePutRequests[0].OverWrite);
            Assert.False(reader.FilePutRequests[1].OverWrite);
            Assert.Equal(FileDirectoryType.Directory, reader.FilePutRequests[1].TransferType);
            Assert.Empty(reader.FilePutRequests[1].AttachmentFilePathList);
            FileRequest get = reader.FileRequests.Single();
            Assert.Equal(new object[] { "/srv/home/a.txt", @"C:\in", 1000L }, new object[] { get.SourcePath, get.Destination, get.EmailAttachmentSizeInBytes });
            Assert.Equal(new object[] { "/srv/home/c", "/srv/home/c2", FileDirectoryType.Directory, true }, new object[] { reader.FileCopyRequests.Single().Name, reader.FileCopyRequests.Single().Destination, reader.FileCopyRequests.Single().CopyType, reader.FileCopyRequests.Single().OverWrite });
            Assert.Equal("/srv/home/sub", reader.FileMoveRequests.Single().Destination);
            Assert.Equal("/srv/home/d", reader.FileDeleteRequests.Single().Name);
            Assert.Equal("/srv/home/rd", reader.RemoveDirectoryRequests.Single().Name);
            Assert.Equal("/srv/home/md", reader.MakeDirectoryRequests.Single().Name);
            Assert.Equal("/srv/home/n", reader.RenameRequests.Single().NewFullPath);
            Assert.Equal(new object[] { "*a*", "/srv/home", "/srv/home/a.txt" }, new object[] { reader.FileFindRequests.Single().Name, reader.FileFindRequests.Single().StartingDirectory, reader.FileFindRequests.Single().Directories.Single().FileDirectoryPathRaw });
            Assert.Equal("secret", reader.EncryptionKeyRequests.Single().EncryptionKey);
            Assert.True(reader.DeleteRequestResponseEmails);
        }
    }
}
