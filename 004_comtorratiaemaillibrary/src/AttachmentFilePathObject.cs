/*
 * Holds the full disk path of a saved attachment together with the file name the message gave it.
 */
namespace com.torratia.emaillibrary
{
    public class AttachmentFilePathObject
    {
        public string FilePath;
        public string FileName;

        public AttachmentFilePathObject()
        {

        }

        public AttachmentFilePathObject(string filePath, string fileName)
        {
            FilePath = filePath;
            FileName = fileName;
        }
    }
}
