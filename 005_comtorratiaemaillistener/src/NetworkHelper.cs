/*
 * Answers two setup questions by filling in the argument it is given rather than returning a
 * value: whether any network interface is usable, and which mail server settings fit an email
 * address. The settings lookup takes the domain after the last '@', loads the provider list from
 * an XML file beside the program into the typed EmailSettings data set, and copies the first row
 * whose domain matches. The provider file is read again on every lookup, and nothing is kept
 * between calls.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using com.torratia.emaillibrary;
using com.torratia.emaillistener.schema;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Static helpers only; both methods report their result in the argument they are given.
    /// </summary>
    public class NetworkHelper
    {
        /// <summary>
        /// Known mail providers, shipped beside the program.
        /// </summary>
        public static string EmailProvidersFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EmailProviders.xml");

        /// <summary>
        /// Tests the network.
        /// </summary>
        /// <param name="testNetworkEventArgs">The test network event arguments.</param>
        public static void TestNetwork(TestNetworkEventArgs testNetworkEventArgs)
        {
            // Starts false so that a machine with no interfaces, or with every interface down,
            // reports failure.
            testNetworkEventArgs.Passed = false;
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // An interface whose state the system cannot report counts as usable too; the
                // first usable one ends the search.
                if (networkInterface.OperationalStatus == OperationalStatus.Up || networkInterface.OperationalStatus == OperationalStatus.Unknown)
                {
                    testNetworkEventArgs.Passed = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Searches the email settings.
        /// </summary>
        /// <param name="searchEmailSettingsEventArgs">The search email settings event arguments.</param>
        public static void SearchEmailSettings(EmailSettingsEventArgs searchEmailSettingsEventArgs)
        {
            // Reset first so that each early return below reports no match.
            searchEmailSettingsEventArgs.Found = false;
            string emailAddress = searchEmailSettingsEventArgs.EmailAddress ?? "";
            int at = emailAddress.LastIndexOf('@');
            if (at < 0 || !File.Exists(EmailProvidersFile))
            {
                return;
            }
            string domain = emailAddress.Substring(at + 1).Trim().ToLowerInvariant();

            EmailSettings emailSettings = new EmailSettings();
            emailSettings.ReadXml(EmailProvidersFile);
            foreach (EmailSettings.EmailProviderRow row in emailSettings.EmailProvider)
            {
                // The first matching row wins; later rows for the same domain are ignored.
                if (string.Equals(row.Domain, domain, StringComparison.OrdinalIgnoreCase))
                {
                    searchEmailSettingsEventArgs.Name = row.Name;
                    searchEmailSettingsEventArgs.ServerIncomingAddress = row.ServerIncomingAddress;
                    searchEmailSettingsEventArgs.ServerIncomingPort = row.ServerIncomingPort;
                    searchEmailSettingsEventArgs.UseSSL = row.UseSSL;
                    searchEmailSettingsEventArgs.ServerOutgoingAddress = row.ServerOutgoingAddress;
                    searchEmailSettingsEventArgs.ServerOutgoingPort = row.ServerOutgoingPort;
                    searchEmailSettingsEventArgs.OutgoingUseSSL = row.OutgoingUseSSL;
                    searchEmailSettingsEventArgs.UserNameIsFullEmailAddress = row.UserNameIsFullEmailAddress;
                    searchEmailSettingsEventArgs.OutgoingRequiresAuthentification = row.OutgoingRequiresAuthentification;
                    EmailServerType serverType;
                    // An unrecognised server type leaves EmailServerType as it was, but the lookup
                    // still counts as found.
                    if (Enum.TryParse(row.EmailServerType, true, out serverType))
                    {
                        searchEmailSettingsEventArgs.EmailServerType = new ServerType(serverType.ToString(), EmailDirector.Description(serverType));
                    }
                    searchEmailSettingsEventArgs.UserID = row.UserNameIsFullEmailAddress ? emailAddress : emailAddress.Substring(0, at);
                    searchEmailSettingsEventArgs.Found = true;
                    return;
                }
            }
        }
    }
}
