using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace com.torratia.filetransfer.custom.data
{
    /// <summary>
    /// The DataSet half of the typed PropertyData: the tables, their relations and the row-change
    /// event types. An address (EmailAddress) has folders (Directories, one of them its home), and
    /// each folder carries the rights granted on it (EmailAddressPermissions -> Permission).
    /// </summary>
    public partial class PropertyData
    {
        private EmailAddressDataTable tableEmailAddress;
        private DirectoriesDataTable tableDirectories;
        private EmailAddressPermissionsDataTable tableEmailAddressPermissions;
        private PermissionDataTable tablePermission;
        private SettingsDataTable tableSettings;
        private DataRelation relationEmailAddress_Directories;
        private DataRelation relationDirectories_EmailAddressPermissions;
        private DataRelation relationPermission_EmailAddressPermissions;

        [DebuggerNonUserCode]
        public PropertyData()
        {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        [DebuggerNonUserCode]
        protected PropertyData(SerializationInfo info, StreamingContext context)
            : base(info, context, false)
        {
            this.InitVars();
        }

        [DebuggerNonUserCode]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EmailAddressDataTable EmailAddress
        {
            get { return this.tableEmailAddress; }
        }

        [DebuggerNonUserCode]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DirectoriesDataTable Directories
        {
            get { return this.tableDirectories; }
        }

        [DebuggerNonUserCode]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EmailAddressPermissionsDataTable EmailAddressPermissions
        {
            get { return this.tableEmailAddressPermissions; }
        }

        [DebuggerNonUserCode]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PermissionDataTable Permission
        {
            get { return this.tablePermission; }
        }

        [DebuggerNonUserCode]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SettingsDataTable Settings
        {
            get { return this.tableSettings; }
        }

        [DebuggerNonUserCode]
        public override DataSet Clone()
        {
            PropertyData cln = (PropertyData)base.Clone();
            cln.InitVars();
            return cln;
        }

        [DebuggerNonUserCode]
        protected override bool ShouldSerializeTables()
        {
            return false;
        }

        [DebuggerNonUserCode]
        protected override bool ShouldSerializeRelations()
        {
            return false;
        }

        [DebuggerNonUserCode]
        protected override XmlSchema GetSchemaSerializable()
        {
            MemoryStream stream = new MemoryStream();
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            stream.Position = 0;
            return XmlSchema.Read(new XmlTextReader(stream), null);
        }

        [DebuggerNonUserCode]
        internal void InitVars()
        {
            this.tableEmailAddress = (EmailAddressDataTable)this.Tables["EmailAddress"];
            if (this.tableEmailAddress != null)
                this.tableEmailAddress.InitVars();
            this.tableDirectories = (DirectoriesDataTable)this.Tables["Directories"];
            if (this.tableDirectories != null)
                this.tableDirectories.InitVars();
            this.tableEmailAddressPermissions = (EmailAddressPermissionsDataTable)this.Tables["EmailAddressPermissions"];
            if (this.tableEmailAddressPermissions != null)
                this.tableEmailAddressPermissions.InitVars();
            this.tablePermission = (PermissionDataTable)this.Tables["Permission"];
            if (this.tablePermission != null)
                this.tablePermission.InitVars();
            this.tableSettings = (SettingsDataTable)this.Tables["Settings"];
            if (this.tableSettings != null)
                this.tableSettings.InitVars();
            this.relationEmailAddress_Directories = this.Relations["EmailAddress_Directories"];
            this.relationDirectories_EmailAddressPermissions = this.Relations["Directories_EmailAddressPermissions"];
            this.relationPermission_EmailAddressPermissions = this.Relations["Permission_EmailAddressPermissions"];
        }

        [DebuggerNonUserCode]
        private void InitClass()
        {
            this.DataSetName = "PropertyData";
            this.Prefix = "";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            this.tableEmailAddress = new EmailAddressDataTable();
            this.Tables.Add(this.tableEmailAddress);
            this.tableDirectories = new DirectoriesDataTable();
            this.Tables.Add(this.tableDirectories);
            this.tableEmailAddressPermissions = new EmailAddressPermissionsDataTable();
            this.Tables.Add(this.tableEmailAddressPermissions);
            this.tablePermission = new PermissionDataTable();
            this.Tables.Add(this.tablePermission);
            this.tableSettings = new SettingsDataTable();
            this.Tables.Add(this.tableSettings);
            this.relationEmailAddress_Directories = new DataRelation("EmailAddress_Directories", new DataColumn[] { this.tableEmailAddress.IDColumn }, new DataColumn[] { this.tableDirectories.EmailAddressIDColumn }, false);
            this.Relations.Add(this.relationEmailAddress_Directories);
            this.relationDirectories_EmailAddressPermissions = new DataRelation("Directories_EmailAddressPermissions", new DataColumn[] { this.tableDirectories.IDColumn }, new DataColumn[] { this.tableEmailAddressPermissions.DirectoryIDColumn }, false);
            this.Relations.Add(this.relationDirectories_EmailAddressPermissions);
            this.relationPermission_EmailAddressPermissions = new DataRelation("Permission_EmailAddressPermissions", new DataColumn[] { this.tablePermission.IDColumn }, new DataColumn[] { this.tableEmailAddressPermissions.PermissionIDColumn }, false);
            this.Relations.Add(this.relationPermission_EmailAddressPermissions);
        }

        [DebuggerNonUserCode]
        public static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs)
        {
            PropertyData ds = new PropertyData();
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            XmlSchemaAny any = new XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (!xs.Contains(dsSchema.TargetNamespace))
                xs.Add(dsSchema);
            return type;
        }

        /// <summary>
        /// Writes the whole data set with its schema to Permissions.FileTransferSettings.
        /// </summary>
        public bool Save(out string errorMessage)
        {
            errorMessage = "";
            try
            {
                if (!Directory.Exists(Permissions.PermissionOptions))
                    Directory.CreateDirectory(Permissions.PermissionOptions);
                this.WriteXml(Permissions.FileTransferSettings, XmlWriteMode.WriteSchema);
                this.AcceptChanges();
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        public delegate void EmailAddressRowChangeEventHandler(object sender, EmailAddressRowChangeEvent e);
        public delegate void DirectoriesRowChangeEventHandler(object sender, DirectoriesRowChangeEvent e);
        public delegate void EmailAddressPermissionsRowChangeEventHandler(object sender, EmailAddressPermissionsRowChangeEvent e);
        public delegate void PermissionRowChangeEventHandler(object sender, PermissionRowChangeEvent e);
        public delegate void SettingsRowChangeEventHandler(object sender, SettingsRowChangeEvent e);

        public class EmailAddressRowChangeEvent : EventArgs
        {
            public EmailAddressRowChangeEvent(EmailAddressRow row, DataRowAction action) { Row = row; Action = action; }
            public EmailAddressRow Row { get; private set; }
            public DataRowAction Action { get; private set; }
        }

        public class DirectoriesRowChangeEvent : EventArgs
        {
            public DirectoriesRowChangeEvent(DirectoriesRow row, DataRowAction action) { Row = row; Action = action; }
            public DirectoriesRow Row { get; private set; }
            public DataRowAction Action { get; private set; }
        }

        public class EmailAddressPermissionsRowChangeEvent : EventArgs
        {
            public EmailAddressPermissionsRowChangeEvent(EmailAddressPermissionsRow row, DataRowAction action) { Row = row; Action = action; }
            public EmailAddressPermissionsRow Row { get; private set; }
            public DataRowAction Action { get; private set; }
        }

        public class PermissionRowChangeEvent : EventArgs
        {
            public PermissionRowChangeEvent(PermissionRow row, DataRowAction action) { Row = row; Action = action; }
            public PermissionRow Row { get; private set; }
            public DataRowAction Action { get; private set; }
        }

        public class SettingsRowChangeEvent : EventArgs
        {
            public SettingsRowChangeEvent(SettingsRow row, DataRowAction action) { Row = row; Action = action; }
            public SettingsRow Row { get; private set; }
            public DataRowAction Action { get; private set; }
        }
    }
}
