using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace com.torratia.emaillibrary
{
    /// <summary>
    /// Looks up a file's MIME content type by its extension in the ContentTypes.xml table embedded
    /// in this assembly.
    /// </summary>
    public class ContentTypeList
    {
        public const string DefaultContentType = "application/octet-stream";
        private const string ResourceName = "com.torratia.emaillibrary.ContentTypes.xml";

        private static Dictionary<string, string> _contentTypes;

        /// <summary>
        /// Returns "type/subtype" for the file name's extension (case-insensitive), or
        /// application/octet-stream when the extension is not listed.
        /// </summary>
        public string GetContentTypeFromXML(string fileName)
        {
            string extension = Path.GetExtension(fileName);
            string contentType;

            if (!string.IsNullOrEmpty(extension) && ContentTypes.TryGetValue(extension, out contentType))
            {
                return contentType;
            }

            return DefaultContentType;
        }

        private static Dictionary<string, string> ContentTypes
        {
            get
            {
                if (_contentTypes == null)
                {
                    Dictionary<string, string> contentTypes = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
                    XmlDocument document = new XmlDocument();
                    using (Stream stream = typeof(ContentTypeList).Assembly.GetManifestResourceStream(ResourceName))
                    {
                        document.Load(stream);
                    }

                    foreach (XmlElement element in document.SelectNodes("/ContentTypes/ContentType"))
                    {
                        contentTypes[element.GetAttribute("Extension")] = element.GetAttribute("MimeType");
                    }

                    _contentTypes = contentTypes;
                }

                return _contentTypes;
            }
        }
    }
}
