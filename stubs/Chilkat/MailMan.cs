// Stand-in for the Chilkat mail component's MailMan class (Chilkat.MailMan) and its percent-done
// event arguments, which are not available here. Only the members this product calls are present:
// sending a Chilkat.Email over SMTP, handed on to MailKit.
using System;
using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;

namespace Chilkat
{
    public delegate void MailPercentDoneEventHandler(object sender, MailPercentDoneEventArgs e);

    public class MailPercentDoneEventArgs : EventArgs
    {
        public MailPercentDoneEventArgs(int percentDone)
        {
            PercentDone = percentDone;
        }

        /// <summary>Percent of the message sent so far (0-100).</summary>
        public int PercentDone { get; private set; }

        /// <summary>Set by a handler to stop the transfer.</summary>
        public bool Abort { get; set; }
    }

    /// <summary>Sends e-mail over SMTP with the Smtp* settings.</summary>
    public class MailMan
    {
        public string SmtpHost = "";
        public int SmtpPort = 25;
        /// <summary>TLS on connect for port 465, STARTTLS on any other port.</summary>
        public bool SmtpSsl;
        /// <summary>Login name; no login is made when empty or when the server offers no authentication.</summary>
        public string SmtpUsername = "";
        public string SmtpPassword = "";
        /// <summary>Connect/read timeout in seconds.</summary>
        public int ReadTimeout = 60;
        /// <summary>The error of the last failed call, "" after success.</summary>
        public string LastErrorText = "";

        public event MailPercentDoneEventHandler OnPercentDone;

        /// <summary>Sends the email to all its To, CC and BCC recipients; false (and LastErrorText) on failure.</summary>
        public bool SendEmail(Email email)
        {
            LastErrorText = "";
            try
            {
                using (SmtpClient client = new SmtpClient())
                {
                    client.Timeout = ReadTimeout * 1000;
                    SecureSocketOptions options = !SmtpSsl ? SecureSocketOptions.None
                        : (SmtpPort == 465 ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTls);
                    client.Connect(SmtpHost, SmtpPort, options);
                    if (!string.IsNullOrEmpty(SmtpUsername) && client.Capabilities.HasFlag(SmtpCapabilities.Authentication))
                    {
                        client.Authenticate(SmtpUsername, SmtpPassword ?? "");
                    }
                    client.Send(email.ToMimeMessage(), default(System.Threading.CancellationToken), new Progress(this));
                    client.Disconnect(true);
                }
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        private class Progress : ITransferProgress
        {
            private readonly MailMan _owner;
            private int _lastPercent = -1;

            public Progress(MailMan owner)
            {
                _owner = owner;
            }

            public void Report(long bytesTransferred, long totalSize)
            {
                int percent = totalSize <= 0 ? 100 : (int)(bytesTransferred * 100 / totalSize);
                if (percent == _lastPercent)
                {
                    return;
                }
                _lastPercent = percent;
                MailPercentDoneEventHandler handler = _owner.OnPercentDone;
                if (handler != null)
                {
                    MailPercentDoneEventArgs args = new MailPercentDoneEventArgs(Math.Min(percent, 100));
                    handler(_owner, args);
                    if (args.Abort)
                    {
                        throw new OperationCanceledException("Sending aborted.");
                    }
                }
            }

            public void Report(long bytesTransferred)
            {
            }
        }
    }
}
