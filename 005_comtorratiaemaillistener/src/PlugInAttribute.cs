/*
 * Holds descriptive plug-in metadata as an attribute. The seven string properties start as empty
 * strings, not null, and are set by the constructors or as named arguments where the attribute is
 * applied. The public fields for path, base type, license state and key, update path and new
 * version are set by no constructor here. They stay null, or at the enum's default, until other
 * code assigns them.
 */
using System;
using System.ServiceProcess;
using System.ComponentModel;
using com.torratia.emaillistener.Properties;
using System.Configuration.Install;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using static com.torratia.emaillistener.Licensing;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// With no AttributeUsage of its own, it may be applied to any target, once per element, and is
    /// inherited by derived classes.
    /// </summary>
    public class PlugInAttribute : System.Attribute
    {
        private string _assembly = "";
        private string _version = "";
        private string _author = "";
        private string _description = "";
        private string _name = "";
        private string _type = "";
        private string _id = "";
        public string FullPath;
        public Type BaseType;
        public LicenseStateEnum LicenseState;
        public string LicenseKey;
        public string UpdatePath;
        public string NewVersion;

        public PlugInAttribute() : base()
        {
        }

        public PlugInAttribute(string name, string description) : base()
        {
            this.Name = name;
            this.Description = description;
        }

        /// <summary>
        /// Each overload fills in only the values it takes, and the rest stay empty strings.
        /// </summary>
        public PlugInAttribute(string name, string description, string id) : base()
        {
            this.Name = name;
            this.Description = description;
            this.ID = id;
        }

        public string Assembly
        {
            get { return _assembly; }
            set { _assembly = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
