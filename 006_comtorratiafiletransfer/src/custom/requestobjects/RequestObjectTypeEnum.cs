/*
 * Names each kind of file request, giving each its own bit.
 */
namespace com.torratia.filetransfer.custom.requestobjects;

public enum RequestObjectTypeEnum
{
    /// <summary>
    /// Values run 1, 2, 4 up to 2048 (1 &lt;&lt; 11), so any OR-ed combination is unique.
    /// </summary>
    DirectoryRequest = 1,
    DriveRequest = 1 << 1,
    EncryptionKeyRequest = 1 << 2,
    FileCopyRequest = 1 << 3,
    FileDeleteRequest = 1 << 4,
    FileFindRequest = 1 << 5,
    FileMoveRequest = 1 << 6,
    FilePutRequest = 1 << 7,
    FileRequest = 1 << 8,
    MakeDirectoryRequest = 1 << 9,
    RemoveDirectoryRequest = 1 << 10,
    RenameRequest = 1 << 11
}
