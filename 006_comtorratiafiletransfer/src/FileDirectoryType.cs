/*
 * Classifies an entry as a file, a directory, or a drive kind.
 */
namespace com.torratia.filetransfer;

public enum FileDirectoryType
{
    File,
    Directory,
    CDRom,
    Fixed,
    Network,
    NoRootDirectory,
    Ram,
    Removable,
    Unknown
}
