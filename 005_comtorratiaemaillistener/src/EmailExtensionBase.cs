using System;
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.Linq;
using Chilkat;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Net.Security;
using TorraTia;
using com.torratia.emaillibrary;
using System.Diagnostics;
using com.torratia.emaillistener.schema;
using com.torratia.logginghandler;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Base for mail server connectors. Derived classes supply connection, stats, delete and cancel
    /// logic, while this class holds shared message conversion and settings storage.
    /// </summary>
    public abstract class EmailExtensionBase
    {
        //Class Constants
        private const string XMailerHeaderKey = "X-Mailer"; //Constant declared and set to be used for the sent email
        /// <summary>
        /// Written as a custom header on every message built by ConvertToChilkatEmail.
        /// </summary>
        private const string XMailerHeaderValue = "Produced by TorraTia EFTP"; //Constant declared and set to be used for the X-Mailer key sent email

        //Public Events
        public abstract void Subscribe(object host);

        //Public Enums
        public enum EmailReadStatusType { New, Read, All };

        //Public Structures
        public struct EmailStats
        {
            public bool StatsRead;
            public int numberOfEmailsInMailBox;
            public int mailBoxSize;
        }

        //Public Properties
        public virtual string Name { get { return ""; } }
        public virtual string Description { get { return ""; } }

        //Public Delegates
        /// <summary>
        /// Decalre the delegate directly using the OnPercentDone event to trigger the method directly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void OnPercentDoneSendEventHandler(object sender, SendProgressChangedEventArgs e);
        /// <summary>
        /// Declare the event using the delegate that raises the event directly only from this class
        /// </summary>
        public event OnPercentDoneSendEventHandler OnPercentDoneSend;

        //Public Event Handlers
        public abstract void EmailAccountAssign(string serverAddress, int serverPort, bool useSSL, string userName, string userPassword, int readTimeOutSeconds, int numDaysBack, out string errorMessage);
        public abstract void DeleteEmail(String messageID, out string errorMessage);
        public abstract void CancelEmailProcessing();
        public abstract int ResetEmailsRead();
        public abstract EmailExtensionBase.EmailStats GetStats(out string errorMessage);
        public abstract void CloseCurrentConnection();
        public abstract bool Connect(out string errorMessage);
        public abstract bool isConnected { get; }
        public abstract void ReceiveTestEmail(TestEmailEventArgs testEmailEventArgs);
        public abstract void EmailProcessingCancelEvent(object source, EmailCancelReasonType emailCancelReason);
        public abstract void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e);
        public abstract void smtpClient_AllEmailsSent(object sender, AsyncCompletedEventArgs e);

        //Class Variables
        bool flag = false;
        private string firstValue;
        string secondValue;
        string thirdValue;
        Chilkat.MailMan mailMan = new Chilkat.MailMan();
        System.ComponentModel.BackgroundWorker backgroundWorker;

        private BackgroundWorker CreateBackgroundWorker()
        {
            return null;
        }

        private void BackgroundWorkerStarted(object sender, System.EventArgs e)
        {
        }

        private void BackgroundWorkerProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        private void BackgroundWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }

        private void BackgroundWorkerDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Define rules for validating the server SSL certificate
        /// </summary>
        /// <returns>true to accept a certificate, otherwise false</returns>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a certificate only when the platform reports no policy errors at all; a name
            // mismatch or a broken chain is rejected.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        public static int GetEnumValue(Type enumType, string enumName)
        {
            return 0;
        }

        /// <summary>
        /// Initialize extension calls.  Contains intializing code that is consistent for all child classes
        /// </summary>
        public virtual void Initialize(string name)
        {
           
        }

        /// <summary>
        /// Determine if the derived class server types match those expected by the base class.  Should be overriden in a child class
        /// </summary>
        /// <returns>bool</returns>
        public virtual bool ThisServerType(ServerType requestedServerType)
        {
            // Base answer matches any server type, so a connector that does not override this
            // claims every requested type.
            return true;
        }

        /// <summary>
        /// Convert from TorraTiaMailMessage to Chilkat.Email
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private Chilkat.Email ConvertToChilkatEmail(TorraTiaMailMessage message)
        {
            // Created before the try so the catch can still return it; a failure partway through
            // yields a partly filled email, not null.
            Chilkat.Email email = new Chilkat.Email();
            try
            {
                // With a null message or no sender, nothing is copied and an empty email is
                // returned.
                if (message != null && message.From != null)
                {
                    //Set the subject
                    email.Subject = message.Subject;
                    email.EmbedDateHeader = message.EmbedDateHeader;
                    //Make all the BCCs
                    if (message.Bcc.Count > 0)
                    {
                        foreach (TorraTiaMailAddress address in message.Bcc)
                        {
                            // Addresses with an empty Address are skipped in every list, so blank
                            // rows never reach the email.
                            if (!String.IsNullOrEmpty(address.Address))
                            {
                                email.AddBcc(address.DisplayName, address.Address);
                            }
                        }
                    }
                    //Make all the CCs
                    if (message.CC.Count > 0)
                    {
                        foreach (TorraTiaMailAddress address in message.CC)
                        {
                            if (!String.IsNullOrEmpty(address.Address))
                            {
                                email.AddCC(address.DisplayName, address.Address);
                            }
                        }
                    }
                    //Set From
                    if (message.From != null)
                    {
                        TorraTiaMailAddress address = message.From;
                        if (!String.IsNullOrEmpty(address.Address))
                        {
                            email.AddFrom(address.DisplayName, address.Address);
                        }
                    }

                    //Set Reply To
                    if (message.ReplyTo != null)
                    {
                        TorraTiaMailAddress address = message.ReplyTo;
                        if (!String.IsNullOrEmpty(address.Address))
                        {
                            // Only the address is kept for Reply-To; its display name is dropped.
                            email.ReplyTo = address.Address;
                        }
                    }

                    //Set To
                    if (message.To.Count > 0)
                    {
                        foreach (TorraTiaMailAddress address in message.To)
                        {
                            if (!String.IsNullOrEmpty(address.Address))
                            {
                                email.AddTo(address.DisplayName, address.Address);
                            }
                        }
                    }

                    //Process body parts
                    if (message.BodyParts.Count > 0)
                    {
                        foreach (SavedAttachment savedAttachment in message.BodyParts)
                        {
                            // Each non-empty part replaces the body set before it, so when there
                            // are several parts the last one decides the body.
                            if (!String.IsNullOrEmpty(savedAttachment.Body))
                            {
                                //Get the encoding and determine the email type
                                System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(savedAttachment.CharSet);
                                if (savedAttachment.EmailType == StaticDefaults.EmailType.HTML)
                                {
                                    //Set the email body
                                    email.SetHtmlBody(encoding.GetString(encoding.GetBytes(savedAttachment.Body)));
                                }
                                else
                                {
                                    //Set the email body
                                    email.SetHtmlBody(encoding.GetString(encoding.GetBytes(savedAttachment.Body)));
                                }
                            }
                        }
                    }

                    //Add the X-Mailer header
                    email.AddCustomHeader(XMailerHeaderKey, XMailerHeaderValue);
                }
                return email;
            }
            catch (Exception errmsg)
            {
                // Logged as a send error because conversion runs as part of sending.
                TorraTia.Log.Write(TorraTia.StaticText.cSTaticTextEmailListenerTitle + " Email send error!" + "\r\n" + "Error:" + "\r\n" + errmsg.ToString(), "Error");
                return email;
            }
        }

        private void MailManPercentDone(object sender, Chilkat.MailPercentDoneEventArgs e)
        {
        }

        public void SendEmailAsync(SavedEmail[] savedEmails)
        {
        }

        /// <summary>
        /// Serialize the email settings information to a file path
        /// </summary>
        /// <param name="providerTable"></param>
        /// <param name="filePath"></param>
        public void SaveEmailSettings(schema.EmailSettings.EmailProviderDataTable providerTable, string filePath)
        {
            try
            {
                // WriteXml first writes plain XML to filePath, which is then read back and
                // overwritten with the encrypted text. If a later step fails, the plain XML stays
                // on disk.
                providerTable.WriteXml(filePath);
                System.IO.StreamReader reader = new System.IO.StreamReader(filePath);
                System.String text = reader.ReadToEnd();
                reader.Close();
                //Encrypt password
                text = EncryptionHandler.Encrypt(EncryptionHandler.Encrypt(text, StaticDefaults.cenKryptA), StaticDefaults.cenKryptP);
                //Encrypt username
                text = EncryptionHandler.Encrypt(EncryptionHandler.Encrypt(text, StaticDefaults.cenKryptA), StaticDefaults.cenKryptU);
                System.IO.StreamWriter file = new System.IO.StreamWriter(filePath);
                file.Write(text);
                file.Close();
            }
            catch (Exception errmsg)
            {
                // Errors are logged and not rethrown, so callers cannot tell whether the file was
                // saved.
                System.String errorMessage = StaticText.cSTaticTextEmailListenerTitle + " Email save settings error!" + "\r\n" + "error:" + "\r\n" + errmsg.ToString();
                TorraTia.Log.Write(errorMessage, "Error");
            }
        }

        public void SendTestEmail(TestEmailEventArgs testEmailEventArgs)
        {
        }
    }
}
