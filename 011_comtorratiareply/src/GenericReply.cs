/*
 * Handles reply requests raised by a host, but only those whose template name matches this
 * plug-in's Name, ignoring case. For a match it prefixes the subject with "Reply-", replaces the
 * body with a fixed acknowledgement, and passes the message and the outgoing settings from the
 * event args to the host's SaveEmailToDisk. Subscribe must run first, since the handler uses the
 * host it stores.
 */
using System;
using System.Xml.Serialization;

// for Plug-in Attribute
using com.torratia.emaillistener;

namespace com.torratia.reply
{
    [PlugIn(Name = "Common Reply Templates", Description = "Common Reply Templates", Author = "TorraTia.com")]
    public class GenericReply : ReplyExtensionBase
    {
        /// <summary>
        /// Set in Subscribe; the handler calls SaveEmailToDisk through it.
        /// </summary>
        private ProcessEmail processEmail;


        public override string Name
        {
            get { return "Generic Reply"; }
        }

        public override string Description
        {
            get { return "Used for Replies to the 'Reply' action"; }
        }

        public GenericReply()
        {
        }


        public override bool Subscribe(object host)
        {
            try
            {

                // A host that is not a ProcessEmail throws here; the exception is logged, false is
                // returned, and no handler is attached.
                processEmail = (ProcessEmail)host;
                processEmail.ReplyHandling += new EventDelegates.ReplyHandlingEvent(processEmail_ReplyHandling);

                return true;
            }
            catch (Exception ex)
            {
                Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(ex.ToString(), com.torratia.logginghandler.Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
                return false;
            }
        }

        void processEmail_ReplyHandling(object source, ReplyArgs args)
        {
            // With ignoreCase true, a template name "generic reply" matches "Generic Reply".
            if (String.Compare(args.ReplyTemplateName, this.Name, true) == 0)
            {
                Chilkat.Email outboundEmail = args.Message;
                // For example, subject "Order" becomes "Reply-Order".
                outboundEmail.Subject = String.Format("Reply-{0}", outboundEmail.Subject);
                args.Message.Body = "Email was received.";

                string errorMessage = "";
                this.processEmail.SaveEmailToDisk(args.Emailsettings.EmailAddress, args.Emailsettings.ServerOutgoingAddress, args.Emailsettings.ServerOutgoingPort,
                    args.Emailsettings.OutgoingUseSSL, args.Emailsettings.OutgoingUserID, args.Emailsettings.OutgoingPassword,
                    args.Message, out errorMessage);

                // Only a non-empty message is copied, so an earlier args.ErrorMessage is kept when
                // saving reports nothing.
                if (errorMessage.Length > 0)
                {
                    args.ErrorMessage = errorMessage;
                }                
            }
        }
    }
}
