namespace com.torratia.emaillistener
{
    /// <summary>
    ///     <para>Extension to ProcessEmail to receive events.</para>
    /// </summary>
    /// <remarks>
    ///     <para>
    ///         This extension enables developers, ISVs, System Administrators to subscribe to specific events in the email
    ///         process (implemented as service) such as before, after processing events.
    ///     </para>
    /// </remarks>
    public abstract class CustomExtensionBase
    {
        /// <summary>
        /// These four fields are never read or written by any member of this class, and Name and
        /// Description do not return them.
        /// </summary>
        private bool _enabled = false;
        private string _name = "";
        private string _description = "";
        private string _instance = "";

        /// <summary>
        /// Does nothing; a derived class inherits only empty Name and Description, and its
        /// Initialize does nothing unless overridden.
        /// </summary>
        public CustomExtensionBase()
        {
        }

        /// <summary>
        ///     <para>Get name from attibute.</para>
        /// </summary>
        public virtual string Name => "";

        /// <summary>
        ///     <para>Get description from plugin.</para>
        /// </summary>
        public virtual string Description => "";

        /// <summary>
        ///     <para>Return true if successful.</para>
        /// </summary>
        public abstract bool Subscribe(object host);

        /// <summary>
        ///     <para>Initialize plugin.</para>
        /// </summary>
        public virtual void Initialize(string name)
        {
        }
    }
}
