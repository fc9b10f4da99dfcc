using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace com.torratia.filetransfer.custom.data
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [ToolboxItem(true)]
    [XmlSchemaProvider("GetTypedDataSetSchema")]
    [DesignerCategory("code")]
    [XmlRoot("PropertyData")]
    [System.ComponentModel.Design.HelpKeyword("vs.data.DataSet")]
    public partial class PropertyData : DataSet
    {
        #region Private Procedures

        [DebuggerNonUserCode]
        private static XmlSchemaComplexType CreateTypedTableSchema(XmlSchemaSet xs, string tableTypeName)
        {
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            PropertyData ds = new PropertyData();

            XmlSchemaAny any1 = new XmlSchemaAny();
            any1.Namespace = "http://www.w3.org/2001/XMLSchema";
            any1.MinOccurs = new decimal(0);
            any1.MaxOccurs = decimal.MaxValue;
            any1.ProcessContents = XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any1);

            XmlSchemaAny any2 = new XmlSchemaAny();
            any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
            any2.MinOccurs = new decimal(1);
            any2.ProcessContents = XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any2);

            XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
            attribute1.Name = "namespace";
            attribute1.FixedValue = ds.Namespace;
            type.Attributes.Add(attribute1);

            XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
            attribute2.Name = "tableTypeName";
            attribute2.FixedValue = tableTypeName;
            type.Attributes.Add(attribute2);

            type.Particle = sequence;

            XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (xs.Contains(dsSchema.TargetNamespace))
            {
                using (MemoryStream s1 = new MemoryStream())
                using (MemoryStream s2 = new MemoryStream())
                {
                    dsSchema.Write(s1);
                    byte[] abSchema = s1.ToArray();

                    foreach (XmlSchema schema in xs.Schemas(dsSchema.TargetNamespace))
                    {
                        s2.SetLength(0);
                        schema.Write(s2);
                        byte[] abExisting = s2.ToArray();

                        if (abExisting.Length != abSchema.Length)
                            continue;

                        bool blIsEqual = true;
                        for (int i = 0; i < abSchema.Length; i++)
                        {
                            if (abSchema[i] != abExisting[i])
                            {
                                blIsEqual = false;
                                break;
                            }
                        }

                        if (blIsEqual)
                            return type;
                    }
                }
            }

            xs.Add(dsSchema);
            return type;
        }

        #endregion

        #region EmailAddressDataTable

        [Serializable]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [XmlSchemaProvider("GetTypedTableSchema")]
        public class EmailAddressDataTable : TypedTableBase<PropertyData.EmailAddressRow>
        {
            private DataColumn columnID;
            private DataColumn columnEmailAccountID;
            private DataColumn columnEmailAddress;

            [DebuggerNonUserCode]
            public EmailAddressDataTable()
            {
                this.TableName = "EmailAddress";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [DebuggerNonUserCode]
            internal EmailAddressDataTable(DataTable table)
            {
                this.TableName = table.TableName;
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                    this.CaseSensitive = table.CaseSensitive;
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                    this.Locale = table.Locale;
                if (table.Namespace != table.DataSet.Namespace)
                    this.Namespace = table.Namespace;
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [DebuggerNonUserCode]
            protected EmailAddressDataTable(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                this.InitVars();
            }

            [DebuggerNonUserCode]
            public DataColumn IDColumn
            {
                get { return this.columnID; }
            }

            [DebuggerNonUserCode]
            public DataColumn EmailAccountIDColumn
            {
                get { return this.columnEmailAccountID; }
            }

            [DebuggerNonUserCode]
            public DataColumn EmailAddressColumn
            {
                get { return this.columnEmailAddress; }
            }

            [DebuggerNonUserCode]
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            [DebuggerNonUserCode]
            public PropertyData.EmailAddressRow this[int index]
            {
                get { return (PropertyData.EmailAddressRow)this.Rows[index]; }
            }

            public event PropertyData.EmailAddressRowChangeEventHandler EmailAddressRowChanging;
            public event PropertyData.EmailAddressRowChangeEventHandler EmailAddressRowChanged;
            public event PropertyData.EmailAddressRowChangeEventHandler EmailAddressRowDeleting;
            public event PropertyData.EmailAddressRowChangeEventHandler EmailAddressRowDeleted;

            [DebuggerNonUserCode]
            public void AddEmailAddressRow(PropertyData.EmailAddressRow row)
            {
                this.Rows.Add(row);
            }

            [DebuggerNonUserCode]
            public PropertyData.EmailAddressRow AddEmailAddressRow(int EmailAccountID, string EmailAddress)
            {
                PropertyData.EmailAddressRow rowEmailAddressRow = (PropertyData.EmailAddressRow)this.NewRow();
                object[] columnValuesArray = new object[] { null, EmailAccountID, EmailAddress };
                rowEmailAddressRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowEmailAddressRow);
                return rowEmailAddressRow;
            }

            [DebuggerNonUserCode]
            public PropertyData.EmailAddressRow FindByEmailAccountIDID(int EmailAccountID, int ID)
            {
                return (PropertyData.EmailAddressRow)this.Rows.Find(new object[] { EmailAccountID, ID });
            }

            [DebuggerNonUserCode]
            public override DataTable Clone()
            {
                PropertyData.EmailAddressDataTable cln = (PropertyData.EmailAddressDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            [DebuggerNonUserCode]
            protected override DataTable CreateInstance()
            {
                return new PropertyData.EmailAddressDataTable();
            }

            [DebuggerNonUserCode]
            internal void InitVars()
            {
                this.columnID = base.Columns["ID"];
                this.columnEmailAccountID = base.Columns["EmailAccountID"];
                this.columnEmailAddress = base.Columns["EmailAddress"];
            }

            [DebuggerNonUserCode]
            private void InitClass()
            {
                this.columnID = new DataColumn("ID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnEmailAccountID = new DataColumn("EmailAccountID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnEmailAccountID);
                this.columnEmailAddress = new DataColumn("EmailAddress", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnEmailAddress);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { this.columnEmailAccountID, this.columnID }, true));
                this.columnID.AutoIncrement = true;
                this.columnID.AllowDBNull = false;
                this.columnEmailAccountID.AllowDBNull = false;
            }

            [DebuggerNonUserCode]
            public PropertyData.EmailAddressRow NewEmailAddressRow()
            {
                return (PropertyData.EmailAddressRow)this.NewRow();
            }

            [DebuggerNonUserCode]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PropertyData.EmailAddressRow(builder);
            }

            [DebuggerNonUserCode]
            protected override Type GetRowType()
            {
                return typeof(PropertyData.EmailAddressRow);
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.EmailAddressRowChanged != null)
                    this.EmailAddressRowChanged(this, new PropertyData.EmailAddressRowChangeEvent((PropertyData.EmailAddressRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.EmailAddressRowChanging != null)
                    this.EmailAddressRowChanging(this, new PropertyData.EmailAddressRowChangeEvent((PropertyData.EmailAddressRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.EmailAddressRowDeleted != null)
                    this.EmailAddressRowDeleted(this, new PropertyData.EmailAddressRowChangeEvent((PropertyData.EmailAddressRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.EmailAddressRowDeleting != null)
                    this.EmailAddressRowDeleting(this, new PropertyData.EmailAddressRowChangeEvent((PropertyData.EmailAddressRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            public void RemoveEmailAddressRow(PropertyData.EmailAddressRow row)
            {
                this.Rows.Remove(row);
            }

            [DebuggerNonUserCode]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return PropertyData.CreateTypedTableSchema(xs, "EmailAddressDataTable");
            }
        }

        #endregion

        #region DirectoriesDataTable

        [Serializable]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [XmlSchemaProvider("GetTypedTableSchema")]
        public class DirectoriesDataTable : TypedTableBase<PropertyData.DirectoriesRow>
        {
            private DataColumn columnID;
            private DataColumn columnEmailAddressID;
            private DataColumn columnDirectory;
            private DataColumn columnIsHome;

            [DebuggerNonUserCode]
            public DirectoriesDataTable()
            {
                this.TableName = "Directories";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [DebuggerNonUserCode]
            internal DirectoriesDataTable(DataTable table)
            {
                this.TableName = table.TableName;
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                    this.CaseSensitive = table.CaseSensitive;
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                    this.Locale = table.Locale;
                if (table.Namespace != table.DataSet.Namespace)
                    this.Namespace = table.Namespace;
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [DebuggerNonUserCode]
            protected DirectoriesDataTable(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                this.InitVars();
            }

            [DebuggerNonUserCode]
            public DataColumn IDColumn
            {
                get { return this.columnID; }
            }

            [DebuggerNonUserCode]
            public DataColumn EmailAddressIDColumn
            {
                get { return this.columnEmailAddressID; }
            }

            [DebuggerNonUserCode]
            public DataColumn DirectoryColumn
            {
                get { return this.columnDirectory; }
            }

            [DebuggerNonUserCode]
            public DataColumn IsHomeColumn
            {
                get { return this.columnIsHome; }
            }

            [DebuggerNonUserCode]
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            [DebuggerNonUserCode]
            public PropertyData.DirectoriesRow this[int index]
            {
                get { return (PropertyData.DirectoriesRow)this.Rows[index]; }
            }

            public event PropertyData.DirectoriesRowChangeEventHandler DirectoriesRowChanging;
            public event PropertyData.DirectoriesRowChangeEventHandler DirectoriesRowChanged;
            public event PropertyData.DirectoriesRowChangeEventHandler DirectoriesRowDeleting;
            public event PropertyData.DirectoriesRowChangeEventHandler DirectoriesRowDeleted;

            [DebuggerNonUserCode]
            public void AddDirectoriesRow(PropertyData.DirectoriesRow row)
            {
                this.Rows.Add(row);
            }

            [DebuggerNonUserCode]
            public PropertyData.DirectoriesRow AddDirectoriesRow(PropertyData.EmailAddressRow parentEmailAddressRowByEmailAddress_Directories, string Directory, bool IsHome)
            {
                PropertyData.DirectoriesRow rowDirectoriesRow = (PropertyData.DirectoriesRow)this.NewRow();
                object[] columnValuesArray = new object[] { null, null, Directory, IsHome };
                if (parentEmailAddressRowByEmailAddress_Directories != null)
                    columnValuesArray[1] = parentEmailAddressRowByEmailAddress_Directories[0];
                rowDirectoriesRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowDirectoriesRow);
                return rowDirectoriesRow;
            }

            [DebuggerNonUserCode]
            public PropertyData.DirectoriesRow FindByID(int ID)
            {
                return (PropertyData.DirectoriesRow)this.Rows.Find(new object[] { ID });
            }

            [DebuggerNonUserCode]
            public override DataTable Clone()
            {
                PropertyData.DirectoriesDataTable cln = (PropertyData.DirectoriesDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            [DebuggerNonUserCode]
            protected override DataTable CreateInstance()
            {
                return new PropertyData.DirectoriesDataTable();
            }

            [DebuggerNonUserCode]
            internal void InitVars()
            {
                this.columnID = base.Columns["ID"];
                this.columnEmailAddressID = base.Columns["EmailAddressID"];
                this.columnDirectory = base.Columns["Directory"];
                this.columnIsHome = base.Columns["IsHome"];
            }

            [DebuggerNonUserCode]
            private void InitClass()
            {
                this.columnID = new DataColumn("ID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnEmailAddressID = new DataColumn("EmailAddressID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnEmailAddressID);
                this.columnDirectory = new DataColumn("Directory", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnDirectory);
                this.columnIsHome = new DataColumn("IsHome", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsHome);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { this.columnID }, true));
                this.columnID.AutoIncrement = true;
                this.columnID.AllowDBNull = false;
                this.columnID.Unique = true;
            }

            [DebuggerNonUserCode]
            public PropertyData.DirectoriesRow NewDirectoriesRow()
            {
                return (PropertyData.DirectoriesRow)this.NewRow();
            }

            [DebuggerNonUserCode]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PropertyData.DirectoriesRow(builder);
            }

            [DebuggerNonUserCode]
            protected override Type GetRowType()
            {
                return typeof(PropertyData.DirectoriesRow);
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.DirectoriesRowChanged != null)
                    this.DirectoriesRowChanged(this, new PropertyData.DirectoriesRowChangeEvent((PropertyData.DirectoriesRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.DirectoriesRowChanging != null)
                    this.DirectoriesRowChanging(this, new PropertyData.DirectoriesRowChangeEvent((PropertyData.DirectoriesRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.DirectoriesRowDeleted != null)
                    this.DirectoriesRowDeleted(this, new PropertyData.DirectoriesRowChangeEvent((PropertyData.DirectoriesRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.DirectoriesRowDeleting != null)
                    this.DirectoriesRowDeleting(this, new PropertyData.DirectoriesRowChangeEvent((PropertyData.DirectoriesRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            public void RemoveDirectoriesRow(PropertyData.DirectoriesRow row)
            {
                this.Rows.Remove(row);
            }

            [DebuggerNonUserCode]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return PropertyData.CreateTypedTableSchema(xs, "DirectoriesDataTable");
            }
        }

        #endregion

        #region EmailAddressPermissionsDataTable

        [Serializable]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EmailAddressPermissionsDataTable : TypedTableBase<PropertyData.EmailAddressPermissionsRow>
        {
            private DataColumn columnDirectoryID;
            private DataColumn columnPermissionID;

            [DebuggerNonUserCode]
            public EmailAddressPermissionsDataTable()
            {
                this.TableName = "EmailAddressPermissions";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [DebuggerNonUserCode]
            internal EmailAddressPermissionsDataTable(DataTable table)
            {
                this.TableName = table.TableName;
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                    this.CaseSensitive = table.CaseSensitive;
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                    this.Locale = table.Locale;
                if (table.Namespace != table.DataSet.Namespace)
                    this.Namespace = table.Namespace;
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [DebuggerNonUserCode]
            protected EmailAddressPermissionsDataTable(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                this.InitVars();
            }

            [DebuggerNonUserCode]
            public DataColumn DirectoryIDColumn
            {
                get { return this.columnDirectoryID; }
            }

            [DebuggerNonUserCode]
            public DataColumn PermissionIDColumn
            {
                get { return this.columnPermissionID; }
            }

            [DebuggerNonUserCode]
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            [DebuggerNonUserCode]
            public PropertyData.EmailAddressPermissionsRow this[int index]
            {
                get { return (PropertyData.EmailAddressPermissionsRow)this.Rows[index]; }
            }

            public event PropertyData.EmailAddressPermissionsRowChangeEventHandler EmailAddressPermissionsRowChanging;
            public event PropertyData.EmailAddressPermissionsRowChangeEventHandler EmailAddressPermissionsRowChanged;
            public event PropertyData.EmailAddressPermissionsRowChangeEventHandler EmailAddressPermissionsRowDeleting;
            public event PropertyData.EmailAddressPermissionsRowChangeEventHandler EmailAddressPermissionsRowDeleted;

            [DebuggerNonUserCode]
            public void AddEmailAddressPermissionsRow(PropertyData.EmailAddressPermissionsRow row)
            {
                this.Rows.Add(row);
            }

            [DebuggerNonUserCode]
            public PropertyData.EmailAddressPermissionsRow AddEmailAddressPermissionsRow(PropertyData.DirectoriesRow parentDirectoriesRowByDirectories_EmailAddressPermissions, PropertyData.PermissionRow parentPermissionRowByPermission_EmailAddressPermissions)
            {
                PropertyData.EmailAddressPermissionsRow rowEmailAddressPermissionsRow = (PropertyData.EmailAddressPermissionsRow)this.NewRow();
                object[] columnValuesArray = new object[] { null, null };
                if (parentDirectoriesRowByDirectories_EmailAddressPermissions != null)
                    columnValuesArray[0] = parentDirectoriesRowByDirectories_EmailAddressPermissions[0];
                if (parentPermissionRowByPermission_EmailAddressPermissions != null)
                    columnValuesArray[1] = parentPermissionRowByPermission_EmailAddressPermissions[0];
                rowEmailAddressPermissionsRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowEmailAddressPermissionsRow);
                return rowEmailAddressPermissionsRow;
            }

            [DebuggerNonUserCode]
            public PropertyData.EmailAddressPermissionsRow FindByDirectoryIDPermissionID(int DirectoryID, int PermissionID)
            {
                return (PropertyData.EmailAddressPermissionsRow)this.Rows.Find(new object[] { DirectoryID, PermissionID });
            }

            [DebuggerNonUserCode]
            public override DataTable Clone()
            {
                PropertyData.EmailAddressPermissionsDataTable cln = (PropertyData.EmailAddressPermissionsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            [DebuggerNonUserCode]
            protected override DataTable CreateInstance()
            {
                return new PropertyData.EmailAddressPermissionsDataTable();
            }

            [DebuggerNonUserCode]
            internal void InitVars()
            {
                this.columnDirectoryID = base.Columns["DirectoryID"];
                this.columnPermissionID = base.Columns["PermissionID"];
            }

            [DebuggerNonUserCode]
            private void InitClass()
            {
                this.columnDirectoryID = new DataColumn("DirectoryID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnDirectoryID);
                this.columnPermissionID = new DataColumn("PermissionID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnPermissionID);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { this.columnDirectoryID, this.columnPermissionID }, true));
                this.columnDirectoryID.AllowDBNull = false;
                this.columnPermissionID.AllowDBNull = false;
            }

            [DebuggerNonUserCode]
            public PropertyData.EmailAddressPermissionsRow NewEmailAddressPermissionsRow()
            {
                return (PropertyData.EmailAddressPermissionsRow)this.NewRow();
            }

            [DebuggerNonUserCode]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PropertyData.EmailAddressPermissionsRow(builder);
            }

            [DebuggerNonUserCode]
            protected override Type GetRowType()
            {
                return typeof(PropertyData.EmailAddressPermissionsRow);
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.EmailAddressPermissionsRowChanged != null)
                    this.EmailAddressPermissionsRowChanged(this, new PropertyData.EmailAddressPermissionsRowChangeEvent((PropertyData.EmailAddressPermissionsRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.EmailAddressPermissionsRowChanging != null)
                    this.EmailAddressPermissionsRowChanging(this, new PropertyData.EmailAddressPermissionsRowChangeEvent((PropertyData.EmailAddressPermissionsRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.EmailAddressPermissionsRowDeleted != null)
                    this.EmailAddressPermissionsRowDeleted(this, new PropertyData.EmailAddressPermissionsRowChangeEvent((PropertyData.EmailAddressPermissionsRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.EmailAddressPermissionsRowDeleting != null)
                    this.EmailAddressPermissionsRowDeleting(this, new PropertyData.EmailAddressPermissionsRowChangeEvent((PropertyData.EmailAddressPermissionsRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            public void RemoveEmailAddressPermissionsRow(PropertyData.EmailAddressPermissionsRow row)
            {
                this.Rows.Remove(row);
            }

            [DebuggerNonUserCode]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return PropertyData.CreateTypedTableSchema(xs, "EmailAddressPermissionsDataTable");
            }
        }

        #endregion

        #region PermissionDataTable

        [Serializable]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class PermissionDataTable : TypedTableBase<PropertyData.PermissionRow>
        {
            private DataColumn columnID;
            private DataColumn columnDescription;
            private DataColumn columnFileDirectoryType;

            [DebuggerNonUserCode]
            public PermissionDataTable()
            {
                this.TableName = "Permission";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [DebuggerNonUserCode]
            internal PermissionDataTable(DataTable table)
            {
                this.TableName = table.TableName;
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                    this.CaseSensitive = table.CaseSensitive;
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                    this.Locale = table.Locale;
                if (table.Namespace != table.DataSet.Namespace)
                    this.Namespace = table.Namespace;
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [DebuggerNonUserCode]
            protected PermissionDataTable(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                this.InitVars();
            }

            [DebuggerNonUserCode]
            public DataColumn IDColumn
            {
                get { return this.columnID; }
            }

            [DebuggerNonUserCode]
            public DataColumn DescriptionColumn
            {
                get { return this.columnDescription; }
            }

            [DebuggerNonUserCode]
            public DataColumn FileDirectoryTypeColumn
            {
                get { return this.columnFileDirectoryType; }
            }

            [Browsable(false)]
            [DebuggerNonUserCode]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            [DebuggerNonUserCode]
            public PropertyData.PermissionRow this[int index]
            {
                get { return (PropertyData.PermissionRow)this.Rows[index]; }
            }

            public event PropertyData.PermissionRowChangeEventHandler PermissionRowChanging;
            public event PropertyData.PermissionRowChangeEventHandler PermissionRowChanged;
            public event PropertyData.PermissionRowChangeEventHandler PermissionRowDeleting;
            public event PropertyData.PermissionRowChangeEventHandler PermissionRowDeleted;

            [DebuggerNonUserCode]
            public void AddPermissionRow(PropertyData.PermissionRow row)
            {
                this.Rows.Add(row);
            }

            [DebuggerNonUserCode]
            public PropertyData.PermissionRow AddPermissionRow(int ID, string Description, string FileDirectoryType)
            {
                PropertyData.PermissionRow rowPermissionRow = (PropertyData.PermissionRow)this.NewRow();
                object[] columnValuesArray = new object[] { ID, Description, FileDirectoryType };
                rowPermissionRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowPermissionRow);
                return rowPermissionRow;
            }

            [DebuggerNonUserCode]
            public PropertyData.PermissionRow FindByID(int ID)
            {
                return (PropertyData.PermissionRow)this.Rows.Find(new object[] { ID });
            }

            [DebuggerNonUserCode]
            public override DataTable Clone()
            {
                PropertyData.PermissionDataTable cln = (PropertyData.PermissionDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            [DebuggerNonUserCode]
            protected override DataTable CreateInstance()
            {
                return new PropertyData.PermissionDataTable();
            }

            [DebuggerNonUserCode]
            internal void InitVars()
            {
                this.columnID = base.Columns["ID"];
                this.columnDescription = base.Columns["Description"];
                this.columnFileDirectoryType = base.Columns["FileDirectoryType"];
            }

            [DebuggerNonUserCode]
            private void InitClass()
            {
                this.columnID = new DataColumn("ID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnDescription = new DataColumn("Description", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnFileDirectoryType = new DataColumn("FileDirectoryType", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnFileDirectoryType);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { this.columnID }, true));
                this.columnID.AllowDBNull = false;
                this.columnID.Unique = true;
                this.columnFileDirectoryType.AllowDBNull = false;
            }

            [DebuggerNonUserCode]
            public PropertyData.PermissionRow NewPermissionRow()
            {
                return (PropertyData.PermissionRow)this.NewRow();
            }

            [DebuggerNonUserCode]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PropertyData.PermissionRow(builder);
            }

            [DebuggerNonUserCode]
            protected override Type GetRowType()
            {
                return typeof(PropertyData.PermissionRow);
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.PermissionRowChanged != null)
                    this.PermissionRowChanged(this, new PropertyData.PermissionRowChangeEvent((PropertyData.PermissionRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.PermissionRowChanging != null)
                    this.PermissionRowChanging(this, new PropertyData.PermissionRowChangeEvent((PropertyData.PermissionRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.PermissionRowDeleted != null)
                    this.PermissionRowDeleted(this, new PropertyData.PermissionRowChangeEvent((PropertyData.PermissionRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.PermissionRowDeleting != null)
                    this.PermissionRowDeleting(this, new PropertyData.PermissionRowChangeEvent((PropertyData.PermissionRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            public void RemovePermissionRow(PropertyData.PermissionRow row)
            {
                this.Rows.Remove(row);
            }

            [DebuggerNonUserCode]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return PropertyData.CreateTypedTableSchema(xs, "PermissionDataTable");
            }
        }

        #endregion

        #region SettingsDataTable

        [Serializable]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SettingsDataTable : TypedTableBase<PropertyData.SettingsRow>
        {
            private DataColumn columnEncryptionKey;
            private DataColumn columnAllowEncryptionKeyRetrieval;

            [DebuggerNonUserCode]
            public SettingsDataTable()
            {
                this.TableName = "Settings";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [DebuggerNonUserCode]
            internal SettingsDataTable(DataTable table)
            {
                this.TableName = table.TableName;
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                    this.CaseSensitive = table.CaseSensitive;
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                    this.Locale = table.Locale;
                if (table.Namespace != table.DataSet.Namespace)
                    this.Namespace = table.Namespace;
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [DebuggerNonUserCode]
            protected SettingsDataTable(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                this.InitVars();
            }

            [DebuggerNonUserCode]
            public DataColumn EncryptionKeyColumn
            {
                get { return this.columnEncryptionKey; }
            }

            [DebuggerNonUserCode]
            public DataColumn AllowEncryptionKeyRetrievalColumn
            {
                get { return this.columnAllowEncryptionKeyRetrieval; }
            }

            [DebuggerNonUserCode]
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            [DebuggerNonUserCode]
            public PropertyData.SettingsRow this[int index]
            {
                get { return (PropertyData.SettingsRow)this.Rows[index]; }
            }

            public event PropertyData.SettingsRowChangeEventHandler SettingsRowChanging;
            public event PropertyData.SettingsRowChangeEventHandler SettingsRowChanged;
            public event PropertyData.SettingsRowChangeEventHandler SettingsRowDeleting;
            public event PropertyData.SettingsRowChangeEventHandler SettingsRowDeleted;

            [DebuggerNonUserCode]
            public void AddSettingsRow(PropertyData.SettingsRow row)
            {
                this.Rows.Add(row);
            }

            [DebuggerNonUserCode]
            public PropertyData.SettingsRow AddSettingsRow(string EncryptionKey, bool AllowEncryptionKeyRetrieval)
            {
                PropertyData.SettingsRow rowSettingsRow = (PropertyData.SettingsRow)this.NewRow();
                object[] columnValuesArray = new object[] { EncryptionKey, AllowEncryptionKeyRetrieval };
                rowSettingsRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowSettingsRow);
                return rowSettingsRow;
            }

            [DebuggerNonUserCode]
            public override DataTable Clone()
            {
                PropertyData.SettingsDataTable cln = (PropertyData.SettingsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            [DebuggerNonUserCode]
            protected override DataTable CreateInstance()
            {
                return new PropertyData.SettingsDataTable();
            }

            [DebuggerNonUserCode]
            internal void InitVars()
            {
                this.columnEncryptionKey = base.Columns["EncryptionKey"];
                this.columnAllowEncryptionKeyRetrieval = base.Columns["AllowEncryptionKeyRetrieval"];
            }

            [DebuggerNonUserCode]
            private void InitClass()
            {
                this.columnEncryptionKey = new DataColumn("EncryptionKey", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnEncryptionKey);
                this.columnAllowEncryptionKeyRetrieval = new DataColumn("AllowEncryptionKeyRetrieval", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAllowEncryptionKeyRetrieval);
            }

            [DebuggerNonUserCode]
            public PropertyData.SettingsRow NewSettingsRow()
            {
                return (PropertyData.SettingsRow)this.NewRow();
            }

            [DebuggerNonUserCode]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PropertyData.SettingsRow(builder);
            }

            [DebuggerNonUserCode]
            protected override Type GetRowType()
            {
                return typeof(PropertyData.SettingsRow);
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.SettingsRowChanged != null)
                    this.SettingsRowChanged(this, new PropertyData.SettingsRowChangeEvent((PropertyData.SettingsRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.SettingsRowChanging != null)
                    this.SettingsRowChanging(this, new PropertyData.SettingsRowChangeEvent((PropertyData.SettingsRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.SettingsRowDeleted != null)
                    this.SettingsRowDeleted(this, new PropertyData.SettingsRowChangeEvent((PropertyData.SettingsRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.SettingsRowDeleting != null)
                    this.SettingsRowDeleting(this, new PropertyData.SettingsRowChangeEvent((PropertyData.SettingsRow)e.Row, e.Action));
            }

            [DebuggerNonUserCode]
            public void RemoveSettingsRow(PropertyData.SettingsRow row)
            {
                this.Rows.Remove(row);
            }

            [DebuggerNonUserCode]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return PropertyData.CreateTypedTableSchema(xs, "SettingsDataTable");
            }
        }

        #endregion

        #region EmailAddressRow

        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EmailAddressRow : DataRow
        {
            private PropertyData.EmailAddressDataTable tableEmailAddress;

            [DebuggerNonUserCode]
            internal EmailAddressRow(DataRowBuilder rb)
                : base(rb)
            {
                this.tableEmailAddress = (PropertyData.EmailAddressDataTable)this.Table;
            }

            [DebuggerNonUserCode]
            public int ID
            {
                get { return (int)this[this.tableEmailAddress.IDColumn]; }
                set { this[this.tableEmailAddress.IDColumn] = value; }
            }

            [DebuggerNonUserCode]
            public int EmailAccountID
            {
                get { return (int)this[this.tableEmailAddress.EmailAccountIDColumn]; }
                set { this[this.tableEmailAddress.EmailAccountIDColumn] = value; }
            }

            [DebuggerNonUserCode]
            public string EmailAddress
            {
                get
                {
                    try
                    {
                        return (string)this[this.tableEmailAddress.EmailAddressColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'EmailAddress' in table 'EmailAddress' is DBNull.", e);
                    }
                }
                set { this[this.tableEmailAddress.EmailAddressColumn] = value; }
            }

            [DebuggerNonUserCode]
            public bool IsEmailAddressNull()
            {
                return this.IsNull(this.tableEmailAddress.EmailAddressColumn);
            }

            [DebuggerNonUserCode]
            public void SetEmailAddressNull()
            {
                this[this.tableEmailAddress.EmailAddressColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public PropertyData.DirectoriesRow[] GetDirectoriesRows()
            {
                if (this.Table.ChildRelations["EmailAddress_Directories"] == null)
                    return new PropertyData.DirectoriesRow[0];

                return (PropertyData.DirectoriesRow[])base.GetChildRows(this.Table.ChildRelations["EmailAddress_Directories"]);
            }
        }

        #endregion

        #region DirectoriesRow

        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class DirectoriesRow : DataRow
        {
            private PropertyData.DirectoriesDataTable tableDirectories;

            [DebuggerNonUserCode]
            internal DirectoriesRow(DataRowBuilder rb)
                : base(rb)
            {
                this.tableDirectories = (PropertyData.DirectoriesDataTable)this.Table;
            }

            [DebuggerNonUserCode]
            public int ID
            {
                get { return (int)this[this.tableDirectories.IDColumn]; }
                set { this[this.tableDirectories.IDColumn] = value; }
            }

            [DebuggerNonUserCode]
            public int EmailAddressID
            {
                get
                {
                    try
                    {
                        return (int)this[this.tableDirectories.EmailAddressIDColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'EmailAddressID' in table 'Directories' is DBNull.", e);
                    }
                }
                set { this[this.tableDirectories.EmailAddressIDColumn] = value; }
            }

            [DebuggerNonUserCode]
            public string Directory
            {
                get
                {
                    try
                    {
                        return (string)this[this.tableDirectories.DirectoryColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'Directory' in table 'Directories' is DBNull.", e);
                    }
                }
                set { this[this.tableDirectories.DirectoryColumn] = value; }
            }

            [DebuggerNonUserCode]
            public bool IsHome
            {
                get
                {
                    try
                    {
                        return (bool)this[this.tableDirectories.IsHomeColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'IsHome' in table 'Directories' is DBNull.", e);
                    }
                }
                set { this[this.tableDirectories.IsHomeColumn] = value; }
            }

            [DebuggerNonUserCode]
            public PropertyData.EmailAddressRow EmailAddressRow
            {
                get { return (PropertyData.EmailAddressRow)this.GetParentRow(this.Table.ParentRelations["EmailAddress_Directories"]); }
                set { this.SetParentRow(value, this.Table.ParentRelations["EmailAddress_Directories"]); }
            }

            [DebuggerNonUserCode]
            public bool IsEmailAddressIDNull()
            {
                return this.IsNull(this.tableDirectories.EmailAddressIDColumn);
            }

            [DebuggerNonUserCode]
            public void SetEmailAddressIDNull()
            {
                this[this.tableDirectories.EmailAddressIDColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsDirectoryNull()
            {
                return this.IsNull(this.tableDirectories.DirectoryColumn);
            }

            [DebuggerNonUserCode]
            public void SetDirectoryNull()
            {
                this[this.tableDirectories.DirectoryColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsIsHomeNull()
            {
                return this.IsNull(this.tableDirectories.IsHomeColumn);
            }

            [DebuggerNonUserCode]
            public void SetIsHomeNull()
            {
                this[this.tableDirectories.IsHomeColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public PropertyData.EmailAddressPermissionsRow[] GetEmailAddressPermissionsRows()
            {
                if (this.Table.ChildRelations["Directories_EmailAddressPermissions"] == null)
                    return new PropertyData.EmailAddressPermissionsRow[0];

                return (PropertyData.EmailAddressPermissionsRow[])base.GetChildRows(this.Table.ChildRelations["Directories_EmailAddressPermissions"]);
            }
        }

        #endregion

        #region EmailAddressPermissionsRow

        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EmailAddressPermissionsRow : DataRow
        {
            private PropertyData.EmailAddressPermissionsDataTable tableEmailAddressPermissions;

            [DebuggerNonUserCode]
            internal EmailAddressPermissionsRow(DataRowBuilder rb)
                : base(rb)
            {
                this.tableEmailAddressPermissions = (PropertyData.EmailAddressPermissionsDataTable)this.Table;
            }

            [DebuggerNonUserCode]
            public int DirectoryID
            {
                get { return (int)this[this.tableEmailAddressPermissions.DirectoryIDColumn]; }
                set { this[this.tableEmailAddressPermissions.DirectoryIDColumn] = value; }
            }

            [DebuggerNonUserCode]
            public int PermissionID
            {
                get { return (int)this[this.tableEmailAddressPermissions.PermissionIDColumn]; }
                set { this[this.tableEmailAddressPermissions.PermissionIDColumn] = value; }
            }

            [DebuggerNonUserCode]
            public PropertyData.DirectoriesRow DirectoriesRow
            {
                get { return (PropertyData.DirectoriesRow)this.GetParentRow(this.Table.ParentRelations["Directories_EmailAddressPermissions"]); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Directories_EmailAddressPermissions"]); }
            }

            [DebuggerNonUserCode]
            public PropertyData.PermissionRow PermissionRow
            {
                get { return (PropertyData.PermissionRow)this.GetParentRow(this.Table.ParentRelations["Permission_EmailAddressPermissions"]); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Permission_EmailAddressPermissions"]); }
            }
        }

        #endregion

        #region PermissionRow

        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class PermissionRow : DataRow
        {
            private PropertyData.PermissionDataTable tablePermission;

            [DebuggerNonUserCode]
            internal PermissionRow(DataRowBuilder rb)
                : base(rb)
            {
                this.tablePermission = (PropertyData.PermissionDataTable)this.Table;
            }

            [DebuggerNonUserCode]
            public int ID
            {
                get { return (int)this[this.tablePermission.IDColumn]; }
                set { this[this.tablePermission.IDColumn] = value; }
            }

            [DebuggerNonUserCode]
            public string Description
            {
                get
                {
                    try
                    {
                        return (string)this[this.tablePermission.DescriptionColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'Description' in table 'Permission' is DBNull.", e);
                    }
                }
                set { this[this.tablePermission.DescriptionColumn] = value; }
            }

            [DebuggerNonUserCode]
            public string FileDirectoryType
            {
                get { return (string)this[this.tablePermission.FileDirectoryTypeColumn]; }
                set { this[this.tablePermission.FileDirectoryTypeColumn] = value; }
            }

            [DebuggerNonUserCode]
            public bool IsDescriptionNull()
            {
                return this.IsNull(this.tablePermission.DescriptionColumn);
            }

            [DebuggerNonUserCode]
            public void SetDescriptionNull()
            {
                this[this.tablePermission.DescriptionColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public PropertyData.EmailAddressPermissionsRow[] GetEmailAddressPermissionsRows()
            {
                if (this.Table.ChildRelations["Permission_EmailAddressPermissions"] == null)
                    return new PropertyData.EmailAddressPermissionsRow[0];

                return (PropertyData.EmailAddressPermissionsRow[])base.GetChildRows(this.Table.ChildRelations["Permission_EmailAddressPermissions"]);
            }
        }

        #endregion

        #region SettingsRow

        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SettingsRow : DataRow
        {
            private PropertyData.SettingsDataTable tableSettings;

            [DebuggerNonUserCode]
            internal SettingsRow(DataRowBuilder rb)
                : base(rb)
            {
                this.tableSettings = (PropertyData.SettingsDataTable)this.Table;
            }

            [DebuggerNonUserCode]
            public string EncryptionKey
            {
                get
                {
                    try
                    {
                        return (string)this[this.tableSettings.EncryptionKeyColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'EncryptionKey' in table 'Settings' is DBNull.", e);
                    }
                }
                set { this[this.tableSettings.EncryptionKeyColumn] = value; }
            }

            [DebuggerNonUserCode]
            public bool AllowEncryptionKeyRetrieval
            {
                get
                {
                    try
                    {
                        return (bool)this[this.tableSettings.AllowEncryptionKeyRetrievalColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'AllowEncryptionKeyRetrieval' in table 'Settings' is DBNull.", e);
                    }
                }
                set { this[this.tableSettings.AllowEncryptionKeyRetrievalColumn] = value; }
            }

            [DebuggerNonUserCode]
            public bool IsEncryptionKeyNull()
            {
                return this.IsNull(this.tableSettings.EncryptionKeyColumn);
            }

            [DebuggerNonUserCode]
            public void SetEncryptionKeyNull()
            {
                this[this.tableSettings.EncryptionKeyColumn] = Convert.DBNull;
            }

            [DebuggerNonUserCode]
            public bool IsAllowEncryptionKeyRetrievalNull()
            {
                return this.IsNull(this.tableSettings.AllowEncryptionKeyRetrievalColumn);
            }

            [DebuggerNonUserCode]
            public void SetAllowEncryptionKeyRetrievalNull()
            {
                this[this.tableSettings.AllowEncryptionKeyRetrievalColumn] = Convert.DBNull;
            }
        }

        #endregion
    }
}
