using com.torratia.emaillistener;
using System.Net.Mail;
using com.torratia.filetransfer.requestobjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.torratia.emaillibrary;
using com.torratia.filetransfer.custom;

namespace com.torratia.filetransfer
{
    [PlugIn(Author="TorraTia.com", Name = "File Transfer Reply Templates", Description = "Handles Replys to the FileTransfer Extension", ID="4FC029A3-CF2C-4982-9B0C-606AE407287C")]
    public class FileTransferReply :com.torratia.emaillistener.ReplyExtensionBase
    {
        public static string ID = "4FC029A3-CF2C-4982-9B0C-606AE407287C";
        public const string TemplateName = "File Transfer Reply Templates";

        private ProcessEmail processEmail;

        #region ExtensionSetup

        public override string Name
            
        {
            get
            {
                return TemplateName;
            }
        }
        public override string Description
        {
            get
            {
                return "Handles Replys to the FileTransfer Extension";
            }
        }

        #endregion

        public FileTransferReply()
        { }


        public override bool Subscribe(object host)
        {
            try
            {
                processEmail = (ProcessEmail)host;
                processEmail.ReplyHandling += new EventDelegates.ReplyHandlingEvent(processEmail_ReplyHandling);
                return true;
            }
            catch (Exception ex)
            {
                LogHandler.Log("FileTransfer", "Error", ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// A filter's reply action naming this template answers the sender (args.Message is the
        /// reply the host prepared) with the template.
        /// </summary>
        void processEmail_ReplyHandling(object sender, ReplyArgs args)
        {
            if (String.Compare(args.ReplyTemplateName, Name, true) != 0)
                return;
            Chilkat.Email reply = args.Message;
            reply.Subject = String.Format("Reply-{0}", reply.Subject);
            reply.SetHtmlBody(string.Format(FileTransferResources.MessageBodyHTML, "Your email was received."));
            string errorMessage = "";
            this.processEmail.SaveEmailToDisk(args.Emailsettings.EmailAddress, args.Emailsettings.ServerOutgoingAddress, args.Emailsettings.ServerOutgoingPort,
                args.Emailsettings.OutgoingUseSSL, args.Emailsettings.OutgoingUserID, args.Emailsettings.OutgoingPassword,
                args.Message, out errorMessage);
            if (!string.IsNullOrEmpty(errorMessage))
                args.ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Sends the file-transfer reply from the account the request came in on: the plain-text
        /// body is the client's metadata block followed by the reply XML, the HTML alternative is
        /// the template listing each request's result, and the requested files are attached.
        /// </summary>
        internal static void SendReply(ProcessEmail processEmail, FileTransferActionArgs args, FileTransferReturnArgs returnArgs, IEnumerable<RequestBase> requests, string metaData, List<AttachmentFilePathObject> files, string replyTo, out string errorMessage)
        {
            Persist.EmailAccountsRow account = args.AccountsRow;
            TorraTiaMailMessage reply = new TorraTiaMailMessage(account.EmailAddress, replyTo);
            reply.Subject = com.torratia.emaillibrary.Constants.FileTransferReplySubject;
            reply.SetBody(metaData + returnArgs.ReturnData.OuterXml);

            StringBuilder results = new StringBuilder();
            results.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\"><tr><th>Request</th><th>Result</th><th>Response</th></tr>");
            foreach (RequestBase request in requests)
                results.AppendFormat("<tr><td>{0} {1}</td><td>{2}</td><td>{3}</td></tr>", request.GetType().Name, System.Web.HttpUtility.HtmlEncode(request.Name ?? ""), request.Result, System.Web.HttpUtility.HtmlEncode(request.Response ?? ""));
            results.Append("</table>");
            reply.AddHtmlAlternativeBody(string.Format(FileTransferResources.MessageBodyHTML, results.ToString()));

            foreach (AttachmentFilePathObject file in files)
            {
                reply.AddFileAttachment(file.FilePath);
                reply.SetAttachmentFilename(reply.NumAttachments - 1, file.FileName);
            }

            // columns the account may leave empty are read without the typed accessors, which throw on null
            processEmail.SaveEmailToDisk(account.EmailAddress, account["EmailOutgoingServerAddress"] as string, account.IsNull("EmailOutgoingServerPort") ? 25 : account.EmailOutgoingServerPort,
                !account.IsNull("EmailServerOutgoingUserSSL") && account.EmailServerOutgoingUserSSL, account["EmailServerOutgoingUserName"] as string, account["EmailServerOutgoingPassword"] as string,
                reply, out errorMessage);
        }

    }
}
