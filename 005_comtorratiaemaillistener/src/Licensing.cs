using System;

namespace com.torratia.emaillistener
{
    /// <summary>
    ///     <para>Licensing to record usage stats.</para>
    /// </summary>
    public class Licensing
    {
        /// <summary>
        ///     <para>
        ///         DaysInUse is a counter to record the total days the service has been used. This doesn't mean the there was a
        ///         request only that the service was installed.
        ///     </para>
        /// </summary>
        public int DaysInUse;

        /// <summary>
        ///     <para>First use date is recorded.</para>
        /// </summary>
        public DateTime FirstUseDate;

        /// <summary>
        ///     <para>When the Licensing value is in it's evaluation mode this will check against the expiration.</para>
        /// </summary>
        public DateTime LastUseDate;

        /// <summary>
        ///     <para>The actual number of times a service has been executed. This counter is only incremented by <b>SubscribeFIleTransferReturn</b> event.</para>
        /// </summary>
        public int UsageCount;

        /// <summary>
        ///     <para>This is the state of the Licensing class to enable full access, not allowed, or restricted access during trial.</para>
        /// </summary>
        public LicenseStateEnum LicenseState;

        /// <summary>
        ///     <para>Public GUID used to identify the class object.</para>
        /// </summary>
        public string ComponentID;

        /// <summary>
        ///     <para>By default empty, but will be filled when the licence file is loaded and verified correct.</para>
        /// </summary>
        public string LicenseKey;

        /// <summary>
        ///     <para>The server product's licence parameters, read by the server monitor and the service.</para>
        /// </summary>
        public const string LICENSE_PARAMETERS =
"<AuthenticatedLicenseParameters>\r\n" +
"\t  <EncryptedLicenseParameters>\r\n" +
"\t    <ProductName>Email Monitor</ProductName>\r\n" +
"\t    <RSAKeyValue>\r\n" +
"\t      <Modulus>LICENSE_MODULUS_PLACEHOLDER</Modulus>\r\n" +
"\t      <Exponent>AQAB</Exponent>\r\n" +
"\t    </RSAKeyValue>\r\n" +
"\t    <DesignSignature>DESIGN_SIGNATURE_PLACEHOLDER</DesignSignature>\r\n" +
"\t    <RuntimeSignature>RUNTIME_SIGNATURE_PLACEHOLDER</RuntimeSignature>\r\n" +
"\t    <KeyStrength>7</KeyStrength>\r\n" +
"\t  </EncryptedLicenseParameters>\r\n" +
"\t  <AuthenticationServerURL>http://license.example/authenticationService.asmx</AuthenticationServerURL>\r\n" +
"\t  <ServerRSAKeyValue>\r\n" +
"\t    <Modulus>SERVER_MODULUS_PLACEHOLDER</Modulus>\r\n" +
"\t    <Exponent>AQAB</Exponent>\r\n" +
"\t  </ServerRSAKeyValue>\r\n" +
"\t</AuthenticatedLicenseParameters>";

        /// <summary>
        ///     <para>Days the server product's evaluation lasts.</para>
        /// </summary>
        public const int TrialDays = 30;

        /// <summary>
        ///     <para>The File Transfer plug-in's ID, under which its licence is kept.</para>
        /// </summary>
        public const string FileTransferComponentID = "21147961-4E76-4769-A510-8CE93AB8D5E5";

        /// <summary>
        ///     <para>The product's licence file in the machine-wide folder.</para>
        /// </summary>
        public static string LicenseFile(string productName)
        {
            return System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + string.Format("\\{0}\\{1}.lic", productName, productName);
        }

        /// <summary>
        /// Leaves every field at its default: DaysInUse and UsageCount are zero, both dates are
        /// DateTime.MinValue, the key strings are null and LicenseState is NoAccess, the first enum
        /// member.
        /// </summary>
        public Licensing()
        {
        }

        /// <summary>
        /// Only the state is set; the counters and dates stay at their defaults, so a caller
        /// restoring saved usage must use the four-argument constructor as well or set them
        /// afterwards.
        /// </summary>
        public Licensing(LicenseStateEnum licenseState)
        {
            LicenseState = licenseState;
        }

        /// <summary>
        /// LicenseState is not assigned here, so an object built this way starts as NoAccess until
        /// the state is set separately. No range check is made: negative counts, or a last use
        /// earlier than the first, are stored as given.
        /// </summary>
        public Licensing(int daysInUse, int usageCount, DateTime firstUseDate, DateTime lastUseDate)
        {
            DaysInUse = daysInUse;
            UsageCount = usageCount;
            FirstUseDate = firstUseDate;
            LastUseDate = lastUseDate;
        }

        /// <summary>
        /// NoAccess is value zero, so any Licensing whose state is never assigned ends up blocking
        /// mail rather than granting access.
        /// </summary>
        public enum LicenseStateEnum
        {
            /// <summary>
            ///     <para>The state to block any email to be processed.</para>
            /// </summary>
            NoAccess,

            /// <summary>
            ///     <para>The state to process email while in evaluation mode.</para>
            /// </summary>
            Evaluation,

            /// <summary>
            ///     <para>The state to allow full access to process any email.</para>
            /// </summary>
            FullAccess
        }
    }
}
