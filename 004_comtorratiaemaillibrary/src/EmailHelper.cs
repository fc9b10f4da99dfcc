/*
 * Static helpers that turn header text from mail messages into System.Net.Mail and System.Net.Mime
 * values and back. They handle semicolon-separated address lists as MailAddress objects, date
 * headers as DateTime, file names as ContentType, and transfer-encoding names to and from the
 * TransferEncoding enum. Several methods take an out warningMessage. The date and content-type
 * helpers catch any exception, put its text there and return a fallback value instead of throwing.
 * The separator string marks where the real name starts inside temporary attachment file names.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Mail;
using System.Net.Mime;
using System.IO;

namespace com.torratia.emaillibrary
{
    public class EmailHelper
    {
        public static char[] BlankChars = { ' ' };
        public static char[] BracketChars = { '<', '>' };
        public static char[] ColonChars = { ':' };
        public static char[] CommaChars = { ',' };
        public static char[] EqualChars = { '=' };
        public static char[] ForwardSlashChars = { '/' };
        public static char[] SemiColonChars = { ';' };
        public static char[] WhiteSpaceChars = { ' ', '\t' };
        public static char[] NonValueChars = { ' ', '\t', ';', '=', '"' };
        /// <summary>
        /// Invariant date format provider used by ConvertToDateTime, so day and month names must be
        /// English.
        /// </summary>
        public static IFormatProvider culture = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat;
        public static bool isCollectUnknowHeaderLines = false;
        /// <summary>
        /// Everything after the first occurrence of this marker in a stored file name is treated as
        /// the displayed attachment name.
        /// </summary>
        public static string ATTACHMENT_FILENAME_SEPARATOR =@"_$$_";



        /// <summary>
        /// Returns the text after the first separator, so ab12_$$_report.pdf gives report.pdf. A
        /// null name, or a name without the separator, yields an empty string rather than the
        /// original name.
        /// </summary>
        public static string RemoveTempPortionFromAttachmentName(string attachmentName)
        {
            string output = "";

            try
            {
                if (attachmentName != null)
                {
                    int pos = attachmentName.IndexOf(ATTACHMENT_FILENAME_SEPARATOR);

                    if (pos != -1)
                        output = attachmentName.Substring((pos + ATTACHMENT_FILENAME_SEPARATOR.Length), (attachmentName.Length - (pos + ATTACHMENT_FILENAME_SEPARATOR.Length)));
                }
            }
            catch (Exception e)
            {

            }

            return output;
        }





        /// <summary>
        /// Splits on semicolons, trims each piece and converts it, so blank pieces such as the one
        /// after a trailing semicolon are skipped. A null list adds nothing. An address that
        /// MailAddress cannot parse throws, and any addresses before it stay added.
        /// </summary>
        public static void AddMailAddresses(string Addresses, MailAddressCollection AddressCollection)
        {
            if (Addresses != null)
            {
                string[] AddressSplits = Addresses.Split(';');

                foreach (string addrItem in AddressSplits)
                {
                    if (addrItem.Trim().Length > 0)
                    {
                        AddressCollection.Add(ConvertToMailAddress(addrItem.Trim()));
                    }
                }
            }
        }
        public static MailAddress ConvertToMailAddress(string address)
        {
            int posEq = -1;
            if (!address.Contains("<") && address.Contains("="))
            {
                posEq = address.LastIndexOf("=");
            }
            bool found = false;
            string fixedAddress;
            if (posEq == -1)
            {
                fixedAddress = address;
                if (fixedAddress.IndexOf("<") == -1)
                {
                    fixedAddress = "<" + fixedAddress;
                }
                if (fixedAddress.IndexOf(">") == -1)
                {
                    fixedAddress = fixedAddress + ">";
                }

            }
            else if (posEq == address.IndexOf("="))
            {
                fixedAddress = address.Substring(posEq, address.Length - posEq);
                posEq = fixedAddress.IndexOf("<");
                if (posEq != -1)
                {
                    string sEmail = fixedAddress.Substring(posEq, fixedAddress.Length - posEq);
                    fixedAddress = fixedAddress.Substring(1, posEq - 1) + sEmail;
                }
                else
                {
                    fixedAddress = fixedAddress.Substring(1, fixedAddress.Length - 1);
                    if (fixedAddress.IndexOf("<") == -1)
                    {
                        fixedAddress = "<" + fixedAddress;
                    }
                    if (fixedAddress.IndexOf(">") == -1)
                    {
                        fixedAddress = fixedAddress + ">";
                    }
                }
            }
            else
            {
                // With several '=' signs, the text is kept as it is for the quote handling below.
                fixedAddress = address;
            }
            // A double quote after the first character, together with an '=', makes the string be
            // rebuilt around its last '='. The first character becomes a quote and a space is
            // inserted before that '='. The found flag records that this rewrite ran.
            posEq = fixedAddress.LastIndexOf("\"");
            if (posEq > 0)
            {
                posEq = fixedAddress.LastIndexOf("=");

                if (posEq != -1)
                {
                    string sEmail = fixedAddress.Substring(posEq, fixedAddress.Length - posEq);
                    if (fixedAddress.StartsWith("\"="))
                        fixedAddress = "\"= " + fixedAddress.Substring(4);
                    else
                        fixedAddress = fixedAddress.Substring(0, posEq - 0) + sEmail;
                    found = true;
                }
            }

            if (found)
            {
                if (posEq != -1)
                {
                    fixedAddress = "\"" + fixedAddress.Substring(1, posEq - 1) + " " + fixedAddress.Substring(posEq);
                }
            }

            // Only a string that both starts with '<' and ends with '>' loses its brackets.
            // MailAddress then throws FormatException if the result is still not a valid address.
            if (fixedAddress.StartsWith("<"))
            {
                if (fixedAddress.EndsWith(">"))
                {
                    fixedAddress = fixedAddress.Substring(1, fixedAddress.Length - 2);
                }
            }

            return new MailAddress(fixedAddress);
        }

        /// <summary>
        /// Parses the first 25 characters with a fixed day, date and time pattern; on any
        /// failure, including input shorter than 25 characters, the current local time is returned
        /// and the exception text is placed in warningMessage.
        /// </summary>
        public static DateTime ConvertToDateTime(string date, out string warningMessage)
        {
            DateTime returnDateTime = DateTime.Now;

            try
            {
                // The pattern needs at most 25 characters when the day has two digits. With a
                // one-digit day, the 25th character is the space before any zone offset, which
                // Trim removes.
                string datePart = date.Substring(0,25).Trim();
                // The culture is the invariant one, so day and month names must be English
                // for parsing to succeed.
                returnDateTime = DateTime.ParseExact(datePart, "ddd, d MMM yyyy HH:mm:ss", culture);
                warningMessage = null;
            }
            catch (Exception e)
            {
                warningMessage = e.ToString();
            }

            return returnDateTime;
        
        }

        /// <summary>
        /// Name is set before the lookup, so on failure the result still carries the file name. Its
        /// media type is then the ContentType default, application/octet-stream.
        /// </summary>
        public static ContentType LookupContentType(string filePath, out string warningMessage)
        {
            ContentType returnValue = new ContentType();

            try
            {
                string fileName = Path.GetFileName(filePath);
                returnValue.Name = fileName;

                ContentTypeList contentTypeList = new ContentTypeList();
                string contentTypeFromFile = contentTypeList.GetContentTypeFromXML(fileName);

                // Empty parts are dropped and only the first two parts are rejoined, so text/plain
                // stays text/plain. A value with no '/' makes the second index throw, and that
                // error lands in the catch.
                string[] contentSubTypeArray = contentTypeFromFile.Split(ForwardSlashChars, StringSplitOptions.RemoveEmptyEntries);

                returnValue.MediaType = contentSubTypeArray[0] + "/" + contentSubTypeArray[1];


                warningMessage = null;
            }
            catch (Exception e)
            {
                warningMessage = e.ToString();
            }

            return returnValue;


        }


        /// <summary>
        /// Enum values not listed here give an empty string. warningMessage is always null.
        /// </summary>
        public static string ConvertFromTransferEncoding(TransferEncoding transferEncoding, out string warningMessage)
        {
            string returnValue = "";

            switch (transferEncoding)
            {
                case TransferEncoding.Base64:
                    returnValue = "Base64";
                    break;
                case TransferEncoding.QuotedPrintable:
                    returnValue = "QuotedPrintable";
                    break;
                case TransferEncoding.SevenBit:
                    returnValue = "7Bit";
                    break;
                case TransferEncoding.Unknown:
                    returnValue = "Unknown";
                    break;
            }

            warningMessage = null;

            return returnValue;
        }

        /// <summary>
        /// Matching is case-insensitive under the current culture, and any other text, including
        /// null, gives Unknown. Because 7bit matches the 7Bit name produced above, all four listed
        /// values round-trip between the two methods.
        /// </summary>
        public static TransferEncoding ConvertToTransferEncoding(string transferEncodingString, out string warningMessage)
        {
            TransferEncoding transferEncoding = TransferEncoding.Unknown;

            if (String.Equals(transferEncodingString, "Base64", StringComparison.CurrentCultureIgnoreCase))
            {
                transferEncoding = TransferEncoding.Base64;
            }
            else
                if (String.Equals(transferEncodingString, "QuotedPrintable", StringComparison.CurrentCultureIgnoreCase))
            {
                transferEncoding = TransferEncoding.QuotedPrintable;
            }
            else
                if (String.Equals(transferEncodingString, "7bit", StringComparison.CurrentCultureIgnoreCase))
            {
                transferEncoding = TransferEncoding.SevenBit;
            }


            warningMessage = null;

            return transferEncoding;
        }

        /// <summary>
        /// The encoding alone decides how the bytes are read, and a null array or encoding throws.
        /// </summary>
        public static string DecodeByteArryToString(byte[] byteArry, Encoding byteEncoding)
        {
            string returnValue = "";

            returnValue = byteEncoding.GetString(byteArry);

            return returnValue;
        
        }


        public static string RemoveBrackets(string parameterString)
        {
            return parameterString.Replace("<", "").Replace(">", "");
        }
    }
}
