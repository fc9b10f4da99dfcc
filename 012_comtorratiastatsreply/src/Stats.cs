/*
 * Plug-in that builds an HTML statistics reply for emails handled by a ProcessEmail host.
 * Subscribe must run first: it stores the host and hooks the host's ReplyHandling event. When that
 * event names this template, the handler fetches server stats from the host, fills the HTML
 * template, attaches every exception and trace log in the stats' log folder, and asks the host to
 * save the message to disk. Any error text the host returns is passed back on the event arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.torratia.emaillistener;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using com.torratia.logginghandler;
using com.torratia.emaillistener.shared;
using System.Diagnostics;
using System.IO;
using com.torratia.emaillibrary;

namespace com.torratia.stats.reply
{
    [PlugIn(Name = "Stats Reply Template", Description = "Stats Reply Template", Author = "TorraTia.com")]
    public class Stats : ReplyExtensionBase
    {
        /// <summary>
        /// Set only by Subscribe; the reply handler calls back into this host, so it must not be
        /// raised before Subscribe succeeds.
        /// </summary>
        private ProcessEmail processEmail;
        private StatsData statsData;

        public override string Name
        {
            get
            {
                return "Stats Reply";
            }
        }

        public override string Description
        {
            get
            {
                return "Used for Replies to the 'Stats' action";
            }
        }

        public Stats()
            : base()
        {

        }

        public override bool Subscribe(object host)
        {
            try
            {
                // A host of any other type makes the cast throw, which is logged and reported as
                // false with no handler attached.
                processEmail = (ProcessEmail)host;
                processEmail.ReplyHandling += new com.torratia.emaillistener.EventDelegates.ReplyHandlingEvent(processEmail_ReplyHandling);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, TraceEventType.Error);
                return false;
            }
        }

        private string CreateEmailBody(StatsData statsData)
        {
            string msg = "";
            try
            {
                StringBuilder sbActions = new StringBuilder();
                // Each action becomes one table row; for example ("Stats", 3) gives a row with
                // "Stats" in bold and 3 beside it.
                foreach (KeyValuePair<string, int> action in statsData.ActionCounterDataList)
                {
                    sbActions.Append(string.Format("<tr><td><strong>{0}</strong></td><td>{1}</td></tr>", action.Key, action.Value)); 
                }                

                msg = ReplyResource.BodyHTML;
                
                // Plain Replace is used instead of string.Format, so other braces in the HTML
                // template, such as CSS blocks, are left untouched.
                msg = msg.Replace("{0}", statsData.NumberOfEmails.ToString());
                msg = msg.Replace("{1}", statsData.NumberOfErrors.ToString());
                msg = msg.Replace("{2}", sbActions.ToString());
            }
            catch
            {


            }
            return msg;
        }

        private void AddExceptionFilesToMessage(ref TorraTiaMailMessage message, string logPath)
        {
            string searchPatern = "*Exception.log";
            // Only the top level of logPath is searched; subfolders are not included.
            string[] fileNames = Directory.GetFiles(logPath, searchPatern);
            foreach (string fileName in fileNames)
            {
                message.AddFileAttachment(fileName);
            }
        }

        private void AddLoggingFilesToMessage(ref TorraTiaMailMessage message, string logPath)
        {
            string searchPatern = "*Trace.log";
            string[] fileNames = Directory.GetFiles(logPath, searchPatern);
            foreach (string fileName in fileNames)
            { message.AddFileAttachment(fileName); }
        }

        private void processEmail_ReplyHandling(object source, ReplyArgs args)
        {
            // The name match ignores case, and replies for any other template are left for other
            // handlers.
            if (string.Compare(args.ReplyTemplateName, Name, true) == 0)
            {
                statsData = processEmail.GetServerStats();
                // A subject "Hello" becomes "Reply-Hello".
                args.Message.Subject = string.Format("Reply-{0}", args.Message.Subject);
                args.Message.SetHtmlBody(CreateEmailBody(statsData));
                AddExceptionFilesToMessage(ref args.Message, statsData.LogPath);
                AddLoggingFilesToMessage(ref args.Message, statsData.LogPath);
                string errorMessage = "";
                processEmail.SaveEmailToDisk(args.Emailsettings.EmailAddress, args.Emailsettings.ServerOutgoingAddress, args.Emailsettings.ServerOutgoingPort, args.Emailsettings.OutgoingUseSSL, args.Emailsettings.OutgoingUserID, args.Emailsettings.OutgoingPassword, args.Message, out errorMessage);
                // args.ErrorMessage is changed only when the save returns non-empty text.
                if (errorMessage.Length > 0)
                {
                    args.ErrorMessage = errorMessage;
                }                        
            }
        }
    }
}
