#pragma warning disable 1591

namespace com.torratia.emaillistener.schema {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("EmailSettings")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public partial class EmailSettings : global::System.Data.DataSet {
        private EmailProviderDataTable tableEmailProvider;
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        /// <summary>
        ///Initializes a new instance of the EmailSettings class.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EmailSettings() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        /// <summary>
        ///Initializes a new instance of EmailSettings class with the specified <see cref="global::System.Runtime.Serialization.SerializationInfo"/> and <see cref="global::System.Runtime.Serialization.StreamingContext"/>.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected EmailSettings(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
                base(info, context, false) {
            this.InitVars(false);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public EmailProviderDataTable EmailProvider {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.tableEmailProvider;
            }
        }

        
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this._schemaSerializationMode;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this._schemaSerializationMode = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataTableCollection Tables {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return base.Tables;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataRelationCollection Relations {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return base.Relations;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override global::System.Data.DataSet Clone() {
            EmailSettings cln = ((EmailSettings)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        
        /// <summary>
        ///Gets a value indicating whether the DataSet should serialize its Tables property.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        /// <summary>
        ///Gets a value indicating whether the DataSet should serialize its Relations property.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
        
        /// <summary>
        ///Reads the XML schema for the DataSet.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            this.Reset();
            this.ReadXml(reader);
            this.InitVars();
        }
        
        /// <summary>
        ///Gets the serialized XML schema for the DataSet.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void InitVars() {
            this.InitVars(true);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars(bool initTable) {
            this.tableEmailProvider = ((EmailProviderDataTable)(base.Tables["EmailProvider"]));
            if ((initTable == true)) {
                if ((this.tableEmailProvider != null)) {
                    this.tableEmailProvider.InitVars();
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void SetVarsInitialized(bool initTable) {
            this.InitVars(initTable);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitClass() {
            this.DataSetName = "EmailSettings";
            this.Prefix = "";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableEmailProvider = new EmailProviderDataTable();
            base.Tables.Add(this.tableEmailProvider);
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ShouldSerializeEmailProvider() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            EmailSettings ds = new EmailSettings();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (xs.Contains(dsSchema.TargetNamespace) == false) {
                xs.Add(dsSchema);
            }
            return type;
        }

        public delegate void EmailProviderRowChangeEventHandler(object sender, EmailProviderRowChangeEvent e);

        /// <summary>
        ///Represents the strongly named DataTable class: the settings of one mail provider.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class EmailProviderDataTable : global::System.Data.TypedTableBase<EmailProviderRow> {

            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnDomain;
            private global::System.Data.DataColumn columnEmailServerType;
            private global::System.Data.DataColumn columnServerIncomingAddress;
            private global::System.Data.DataColumn columnServerIncomingPort;
            private global::System.Data.DataColumn columnUseSSL;
            private global::System.Data.DataColumn columnServerOutgoingAddress;
            private global::System.Data.DataColumn columnServerOutgoingPort;
            private global::System.Data.DataColumn columnOutgoingUseSSL;
            private global::System.Data.DataColumn columnUserNameIsFullEmailAddress;
            private global::System.Data.DataColumn columnOutgoingRequiresAuthentification;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EmailProviderDataTable() {
                this.TableName = "EmailProvider";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected EmailProviderDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
                    base(info, context) {
                this.InitVars();
            }

            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn DomainColumn { get { return this.columnDomain; } }
            public global::System.Data.DataColumn EmailServerTypeColumn { get { return this.columnEmailServerType; } }
            public global::System.Data.DataColumn ServerIncomingAddressColumn { get { return this.columnServerIncomingAddress; } }
            public global::System.Data.DataColumn ServerIncomingPortColumn { get { return this.columnServerIncomingPort; } }
            public global::System.Data.DataColumn UseSSLColumn { get { return this.columnUseSSL; } }
            public global::System.Data.DataColumn ServerOutgoingAddressColumn { get { return this.columnServerOutgoingAddress; } }
            public global::System.Data.DataColumn ServerOutgoingPortColumn { get { return this.columnServerOutgoingPort; } }
            public global::System.Data.DataColumn OutgoingUseSSLColumn { get { return this.columnOutgoingUseSSL; } }
            public global::System.Data.DataColumn UserNameIsFullEmailAddressColumn { get { return this.columnUserNameIsFullEmailAddress; } }
            public global::System.Data.DataColumn OutgoingRequiresAuthentificationColumn { get { return this.columnOutgoingRequiresAuthentification; } }

            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get { return this.Rows.Count; }
            }

            public EmailProviderRow this[int index] {
                get { return ((EmailProviderRow)(this.Rows[index])); }
            }

            public event EmailProviderRowChangeEventHandler EmailProviderRowChanging;
            public event EmailProviderRowChangeEventHandler EmailProviderRowChanged;
            public event EmailProviderRowChangeEventHandler EmailProviderRowDeleting;
            public event EmailProviderRowChangeEventHandler EmailProviderRowDeleted;

            public void AddEmailProviderRow(EmailProviderRow row) {
                this.Rows.Add(row);
            }

            public override global::System.Data.DataTable Clone() {
                EmailProviderDataTable cln = ((EmailProviderDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new EmailProviderDataTable();
            }

            internal void InitVars() {
                this.columnName = base.Columns["Name"];
                this.columnDomain = base.Columns["Domain"];
                this.columnEmailServerType = base.Columns["EmailServerType"];
                this.columnServerIncomingAddress = base.Columns["ServerIncomingAddress"];
                this.columnServerIncomingPort = base.Columns["ServerIncomingPort"];
                this.columnUseSSL = base.Columns["UseSSL"];
                this.columnServerOutgoingAddress = base.Columns["ServerOutgoingAddress"];
                this.columnServerOutgoingPort = base.Columns["ServerOutgoingPort"];
                this.columnOutgoingUseSSL = base.Columns["OutgoingUseSSL"];
                this.columnUserNameIsFullEmailAddress = base.Columns["UserNameIsFullEmailAddress"];
                this.columnOutgoingRequiresAuthentification = base.Columns["OutgoingRequiresAuthentification"];
            }

            private void InitClass() {
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnDomain = new global::System.Data.DataColumn("Domain", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDomain);
                this.columnEmailServerType = new global::System.Data.DataColumn("EmailServerType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEmailServerType);
                this.columnServerIncomingAddress = new global::System.Data.DataColumn("ServerIncomingAddress", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerIncomingAddress);
                this.columnServerIncomingPort = new global::System.Data.DataColumn("ServerIncomingPort", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerIncomingPort);
                this.columnUseSSL = new global::System.Data.DataColumn("UseSSL", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUseSSL);
                this.columnServerOutgoingAddress = new global::System.Data.DataColumn("ServerOutgoingAddress", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerOutgoingAddress);
                this.columnServerOutgoingPort = new global::System.Data.DataColumn("ServerOutgoingPort", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerOutgoingPort);
                this.columnOutgoingUseSSL = new global::System.Data.DataColumn("OutgoingUseSSL", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOutgoingUseSSL);
                this.columnUserNameIsFullEmailAddress = new global::System.Data.DataColumn("UserNameIsFullEmailAddress", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserNameIsFullEmailAddress);
                this.columnOutgoingRequiresAuthentification = new global::System.Data.DataColumn("OutgoingRequiresAuthentification", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOutgoingRequiresAuthentification);
                this.columnName.AllowDBNull = false;
                this.columnDomain.AllowDBNull = false;
            }

            public EmailProviderRow NewEmailProviderRow() {
                return ((EmailProviderRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new EmailProviderRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(EmailProviderRow);
            }

            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.EmailProviderRowChanged != null)) {
                    this.EmailProviderRowChanged(this, new EmailProviderRowChangeEvent(((EmailProviderRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.EmailProviderRowChanging != null)) {
                    this.EmailProviderRowChanging(this, new EmailProviderRowChangeEvent(((EmailProviderRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.EmailProviderRowDeleted != null)) {
                    this.EmailProviderRowDeleted(this, new EmailProviderRowChangeEvent(((EmailProviderRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.EmailProviderRowDeleting != null)) {
                    this.EmailProviderRowDeleting(this, new EmailProviderRowChangeEvent(((EmailProviderRow)(e.Row)), e.Action));
                }
            }

            public void RemoveEmailProviderRow(EmailProviderRow row) {
                this.Rows.Remove(row);
            }

            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                EmailSettings ds = new EmailSettings();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace) == false) {
                    xs.Add(dsSchema);
                }
                return type;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class: one mail provider.
        ///</summary>
        public partial class EmailProviderRow : global::System.Data.DataRow {

            private EmailProviderDataTable tableEmailProvider;

            internal EmailProviderRow(global::System.Data.DataRowBuilder rb) :
                    base(rb) {
                this.tableEmailProvider = ((EmailProviderDataTable)(this.Table));
            }

            public string Name {
                get { return ((string)(this[this.tableEmailProvider.NameColumn])); }
                set { this[this.tableEmailProvider.NameColumn] = value; }
            }

            public string Domain {
                get { return ((string)(this[this.tableEmailProvider.DomainColumn])); }
                set { this[this.tableEmailProvider.DomainColumn] = value; }
            }

            public string EmailServerType {
                get { return this.IsNull(this.tableEmailProvider.EmailServerTypeColumn) ? "" : ((string)(this[this.tableEmailProvider.EmailServerTypeColumn])); }
                set { this[this.tableEmailProvider.EmailServerTypeColumn] = value; }
            }

            public string ServerIncomingAddress {
                get { return this.IsNull(this.tableEmailProvider.ServerIncomingAddressColumn) ? "" : ((string)(this[this.tableEmailProvider.ServerIncomingAddressColumn])); }
                set { this[this.tableEmailProvider.ServerIncomingAddressColumn] = value; }
            }

            public int ServerIncomingPort {
                get { return this.IsNull(this.tableEmailProvider.ServerIncomingPortColumn) ? 0 : ((int)(this[this.tableEmailProvider.ServerIncomingPortColumn])); }
                set { this[this.tableEmailProvider.ServerIncomingPortColumn] = value; }
            }

            public bool UseSSL {
                get { return this.IsNull(this.tableEmailProvider.UseSSLColumn) ? false : ((bool)(this[this.tableEmailProvider.UseSSLColumn])); }
                set { this[this.tableEmailProvider.UseSSLColumn] = value; }
            }

            public string ServerOutgoingAddress {
                get { return this.IsNull(this.tableEmailProvider.ServerOutgoingAddressColumn) ? "" : ((string)(this[this.tableEmailProvider.ServerOutgoingAddressColumn])); }
                set { this[this.tableEmailProvider.ServerOutgoingAddressColumn] = value; }
            }

            public int ServerOutgoingPort {
                get { return this.IsNull(this.tableEmailProvider.ServerOutgoingPortColumn) ? 0 : ((int)(this[this.tableEmailProvider.ServerOutgoingPortColumn])); }
                set { this[this.tableEmailProvider.ServerOutgoingPortColumn] = value; }
            }

            public bool OutgoingUseSSL {
                get { return this.IsNull(this.tableEmailProvider.OutgoingUseSSLColumn) ? false : ((bool)(this[this.tableEmailProvider.OutgoingUseSSLColumn])); }
                set { this[this.tableEmailProvider.OutgoingUseSSLColumn] = value; }
            }

            public bool UserNameIsFullEmailAddress {
                get { return this.IsNull(this.tableEmailProvider.UserNameIsFullEmailAddressColumn) ? false : ((bool)(this[this.tableEmailProvider.UserNameIsFullEmailAddressColumn])); }
                set { this[this.tableEmailProvider.UserNameIsFullEmailAddressColumn] = value; }
            }

            public bool OutgoingRequiresAuthentification {
                get { return this.IsNull(this.tableEmailProvider.OutgoingRequiresAuthentificationColumn) ? false : ((bool)(this[this.tableEmailProvider.OutgoingRequiresAuthentificationColumn])); }
                set { this[this.tableEmailProvider.OutgoingRequiresAuthentificationColumn] = value; }
            }
        }


        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EmailProviderRowChangeEvent : global::System.EventArgs {
            
            private EmailProviderRow _eventRow;

            private global::System.Data.DataRowAction _eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public EmailProviderRowChangeEvent(EmailProviderRow row, global::System.Data.DataRowAction action) {
                this._eventRow = row;
                this._eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EmailProviderRow Row {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return this._eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return this._eventAction;
                }
            }
        }
    }
}

namespace com.torratia.emaillistener.schema.EmailSettingsTableAdapters {
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    public class EmailSettings {
        
        /// <summary>
        ///Initializes a new instance of the EmailSettings class.
        ///</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EmailSettings() {
        }
    }
}

#pragma warning restore 1591
