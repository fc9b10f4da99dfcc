using System.Security.Cryptography;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Class AttachmentExtensionBase.
    /// </summary>
    public abstract class AttachmentExtensionBase
    {
        /// <summary>
        /// The assembly path
        /// </summary>
        private string _assemblyPath;

        /// <summary>
        /// The assembly name
        /// </summary>
        private string _assemblyName;

        /// <summary>
        /// The activate AppUpdater
        /// </summary>
        private bool _activateAppUpdater;

        /// <summary>
        /// The encrypted password
        /// </summary>
        private string _encryptedPassword;

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public virtual string Name
        {
            // Returns an empty string unless a derived class overrides it, so an attachment
            // extension that relies on the base has no usable name.
            get { return ""; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public virtual string Description
        {
            // Empty unless overridden.
            get { return ""; }
        }

        /// <summary>
        /// Subscribes the specified host.
        /// </summary>
        /// <param name="host">The host.</param>
        public abstract void Subscribe(object host);

        /// <summary>
        /// Initializes the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        public virtual void Initialize(string name)
        { }
    }
}
