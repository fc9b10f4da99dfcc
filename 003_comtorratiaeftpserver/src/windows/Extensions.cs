/*
 * Shows the plug-ins that processEmail reports as loaded in a grid and lets the user install a
 * plug-in package or uninstall one by its assembly. The grid is rebuilt from ExtensionsLoaded on
 * form load, after each uninstall, and whenever processEmail raises ExtensionLoaded; that event
 * can arrive off the UI thread, so the rebuild marshals itself onto the UI thread. Each row's
 * button cell is enabled, disabled or relabelled "Restart" depending on marker files on disk.
 * Uninstalling passes the assembly's ".installer.xml" file to PlugInHelper, and installing passes
 * the chosen file to PlugInHelper and then has processEmail check for extensions again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

using System.Configuration.Install;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using com.torratia.logginghandler;
using com.torratia.common.controls;
using com.torratia.emaillistener;
using static com.torratia.emaillistener.Licensing;
using com.torratia.emaillibrary;
using com.torratia.common;

namespace com.torratia.eftp.server.windows
{
    public class Extensions : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView PlugInGrid;
        private System.Windows.Forms.Button cmdRemove;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button cmdBrowse;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Button cmdInstall;
        private System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Panel panelInstall;
        private com.torratia.common.controls.DataGridViewDisableButtonColumn Uninstall;
        private System.Windows.Forms.DataGridViewTextBoxColumn PluginName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewTextBoxColumn Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Assembly;
        private System.Windows.Forms.DataGridViewTextBoxColumn Version;
        private System.Windows.Forms.DataGridViewTextBoxColumn Author;
        private System.Windows.Forms.DataGridViewTextBoxColumn LicenseState;
        private System.Windows.Forms.DataGridViewTextBoxColumn LicenseKey;
        private ProcessEmail processEmail;

        /// <summary>
        /// Read through processEmail on every access, so each grid rebuild reflects the list
        /// processEmail holds at that moment.
        /// </summary>
        private List<PlugInAttribute> ExtensionsLoaded { get { return processEmail.ExtensionsLoaded; } }
        /// <summary>
        /// Signature used to re-enter LoadExtensionData through Control.Invoke when it is called
        /// from a non-UI thread.
        /// </summary>
        delegate void LoadExtensionDataCallback();

        /// <summary>
        /// The processEmail passed in supplies both the plug-in list and the ExtensionLoaded
        /// notifications.
        /// </summary>
        public Extensions(ProcessEmail processEmail)
        {
            this.processEmail = processEmail;
            processEmail.ExtensionLoaded += new ExtensionLoadedHandler(processEmail_ExtensionLoaded);
            // LoadCells must run after InitializeComponent, because it adds its columns to
            // PlugInGrid, which InitializeComponent creates.
            InitializeComponent();
            LoadCells();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.PlugInGrid = new System.Windows.Forms.DataGridView();
            this.cmdBrowse = new System.Windows.Forms.Button();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.cmdInstall = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelInstall = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.PlugInGrid)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.panelInstall.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Loaded Plug-ins:";
            // 
            // PlugInGrid
            // 
            this.PlugInGrid.AllowUserToAddRows = false;
            this.PlugInGrid.AllowUserToDeleteRows = false;
            this.PlugInGrid.AllowUserToResizeColumns = false;
            this.PlugInGrid.AllowUserToResizeRows = false;
            this.PlugInGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PlugInGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PlugInGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.PlugInGrid.Location = new System.Drawing.Point(12, 28);
            this.PlugInGrid.MultiSelect = false;
            this.PlugInGrid.Name = "PlugInGrid";
            this.PlugInGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.PlugInGrid.ShowCellErrors = false;
            this.PlugInGrid.ShowEditingIcon = false;
            this.PlugInGrid.Size = new System.Drawing.Size(579, 255);
            this.PlugInGrid.TabIndex = 2;
            this.PlugInGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PlugInGrid_CellContentClick);
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cmdBrowse.Location = new System.Drawing.Point(2, 1);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(75, 23);
            this.cmdBrowse.TabIndex = 3;
            this.cmdBrowse.Text = "Browse...";
            this.cmdBrowse.UseVisualStyleBackColor = true;
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtFilePath.Location = new System.Drawing.Point(83, 3);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(382, 20);
            this.txtFilePath.TabIndex = 4;
            this.txtFilePath.TextChanged += new System.EventHandler(this.txtFilePath_TextChanged);
            // 
            // cmdInstall
            // 
            this.cmdInstall.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cmdInstall.Enabled = false;
            this.cmdInstall.Location = new System.Drawing.Point(471, 1);
            this.cmdInstall.Name = "cmdInstall";
            this.cmdInstall.Size = new System.Drawing.Size(75, 23);
            this.cmdInstall.TabIndex = 5;
            this.cmdInstall.Text = "Install";
            this.cmdInstall.UseVisualStyleBackColor = true;
            this.cmdInstall.Click += new System.EventHandler(this.cmdInstall_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cmdClose.Location = new System.Drawing.Point(228, 30);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(68, 23);
            this.cmdClose.TabIndex = 6;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBottom.Controls.Add(this.panelInstall);
            this.panelBottom.Location = new System.Drawing.Point(12, 289);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(579, 63);
            this.panelBottom.TabIndex = 7;
            // 
            // panelInstall
            // 
            this.panelInstall.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelInstall.Controls.Add(this.txtFilePath);
            this.panelInstall.Controls.Add(this.cmdClose);
            this.panelInstall.Controls.Add(this.cmdInstall);
            this.panelInstall.Controls.Add(this.cmdBrowse);
            this.panelInstall.Location = new System.Drawing.Point(9, 3);
            this.panelInstall.Name = "panelInstall";
            this.panelInstall.Size = new System.Drawing.Size(551, 61);
            this.panelInstall.TabIndex = 8;
            // 
            // Extensions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(603, 352);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.PlugInGrid);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(611, 378);
            this.Name = "Extensions";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Plug-ins";
            this.Load += new System.EventHandler(this.Extensions_Load);
            this.Resize += new System.EventHandler(this.Extensions_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.PlugInGrid)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.panelInstall.ResumeLayout(false);
            this.panelInstall.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Any load notification rebuilds the whole grid; the plugInAttribute argument itself is
        /// not used.
        /// </summary>
        private void processEmail_ExtensionLoaded(object source, PlugInAttribute plugInAttribute)
        {
            LoadExtensionData();
        }

        /// <summary>
        /// Builds the grid columns in code rather than in InitializeComponent.
        /// </summary>
        void LoadCells()
        {
            this.Uninstall = new com.torratia.common.controls.DataGridViewDisableButtonColumn();
            this.PluginName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Assembly = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Version = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Author = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LicenseState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LicenseKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            
            // This order fixes the cell indexes read elsewhere: 0 is the button, 1 the plug-in
            // name, 4 the assembly. Rows.Add in LoadExtensionData passes its values in the same
            // order.
            this.PlugInGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Uninstall,
            
            this.PluginName,
            this.Description,
            this.Type,
            
            this.Assembly,
            this.Version,
            this.Author,
            this.LicenseState,
            this.LicenseKey});
            // 
            // Uninstall
            // 
            this.Uninstall.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Uninstall.HeaderText = "";
            this.Uninstall.Name = "Uninstall";
            this.Uninstall.Text = "Uninstall";
            // Together with the next line, the template is disabled, so every new row's button
            // starts disabled until LoadExtensionData turns it on.
            this.Uninstall.Width = 5;
            ((DataGridViewDisableButtonCell)Uninstall.CellTemplate).Enabled = false;

            // 
            // PluginName
            // 
            this.PluginName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PluginName.FillWeight = 200F;
            this.PluginName.HeaderText = "Name";
            this.PluginName.Name = "PluginName";
            this.PluginName.Width = 60;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Description.FillWeight = 200F;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.Width = 85;
            // 
            // Type
            // 
            this.Type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            this.Type.Width = 56;
            // 
            // Assembly
            // 
            this.Assembly.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Assembly.FillWeight = 200F;
            this.Assembly.HeaderText = "Assembly";
            this.Assembly.Name = "Assembly";
            this.Assembly.Width = 85;
            // 
            // Version
            // 
            this.Version.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Version.HeaderText = "Version";
            this.Version.Name = "Version";
            this.Version.Width = 43;
            // 
            // Author
            // 
            this.Author.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Author.HeaderText = "Author";
            this.Author.Name = "Author";
            this.Author.Width = 43;
            // 
            // LicenseState
            // 
            this.LicenseState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.LicenseState.HeaderText = "License";
            this.LicenseState.Name = "License";
            this.LicenseState.Width = 43;
            // 
            // LicenseKey
            // 
            this.LicenseKey.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.LicenseKey.HeaderText = "License Key";
            this.LicenseKey.Name = "LicenseKey";
            this.LicenseKey.Width = 43;
            
        }

        /// <summary>
        /// Clears the grid and adds one row per loaded plug-in, then sets that row's button state
        /// from files on disk.
        /// </summary>
        void LoadExtensionData()
        {
            // ExtensionLoaded may fire on a worker thread. Invoke runs this same method on the UI
            // thread and blocks until it has finished.
            if (PlugInGrid.InvokeRequired)
            {
                LoadExtensionDataCallback callback = new LoadExtensionDataCallback(LoadExtensionData);
                this.Invoke(callback);
            }
            else
            {
                try
                {
                    // Rows are cleared and re-added rather than updated, so repeated notifications
                    // never leave duplicate rows.
                    PlugInGrid.Rows.Clear();
                    foreach (PlugInAttribute plugIn in ExtensionsLoaded)
                    {
                        // License states that match no case are shown as an empty cell.
                        string licenseStateDisplay = "";
                        switch (plugIn.LicenseState)
                        {
                            case LicenseStateEnum.Evaluation:
                                licenseStateDisplay = "Evaluation";
                                break;
                            case LicenseStateEnum.FullAccess:
                                licenseStateDisplay = "Full Access";
                                break;
                            case LicenseStateEnum.NoAccess:
                                licenseStateDisplay = "No Access";
                                break;
                            default:
                                break;
                        }
                        // The literal "Uninstall" becomes the button caption in column 0. Rows.Add
                        // returns the new row's index, which is used to fetch the row back.
                        int newIndex = PlugInGrid.Rows.Add("Uninstall", plugIn.Name, plugIn.Description, plugIn.Type, plugIn.Assembly, plugIn.Version, plugIn.Author, licenseStateDisplay,plugIn.LicenseKey);
                        DataGridViewRow newRow = this.PlugInGrid.Rows[newIndex];
                        object cell = newRow.Cells[0];


                        if (cell is DBNull)
                            continue;

                        DataGridViewDisableButtonCell btnCell = (DataGridViewDisableButtonCell)cell;

                        
                        // Example: for assembly "Foo.dll" the marker checked below is
                        // PlugInFolderPath\Foo.dll.installer.xml. This is the same path the
                        // uninstall handler hands to PlugInHelper.
                        string localPath = System.IO.Path.Combine(ExtensionHandlerBase.PlugInFolderPath, plugIn.Assembly);
                        string monitoredFile = localPath + ".installer.xml";
                        // Name of the pending-restart marker, "<assembly>.instruct", under the
                        // product's temp path from ZipHelper.
                        string instructionFolder = System.IO.Path.Combine(com.torratia.emaillibrary.ZipHelper.GetTempPath(Application.ProductName), plugIn.Assembly + ".instruct");
                        bool blnRestartRequired = System.IO.File.Exists(instructionFolder);
                        // A pending-restart marker takes precedence: the row shows "Restart" and
                        // cannot be clicked, even if the installer file is present.
                        if (blnRestartRequired)
                        {

                            btnCell.Value = "Restart";
                            btnCell.Enabled = false;
                        }
                        else if (System.IO.File.Exists(monitoredFile))
                        {
                            // Only plug-ins with an installer file can be uninstalled from this
                            // grid. All other rows keep the disabled button.
                            btnCell.Enabled = true;
                        }
                        else
                        {
                            btnCell.Enabled = false;
                        }
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// The first fill happens on Load, once the window handle exists, instead of in the
        /// constructor.
        /// </summary>
        private void Extensions_Load(object sender, EventArgs e)
        {
            LoadExtensionData();
        }

        private void cmdRemove_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Matches assembly names without regard to case, and the result includes the row being
        /// uninstalled. Example: rows with "Foo.dll" and "foo.DLL" both match "Foo.dll", giving two
        /// names.
        /// </summary>
        private string[] GetPlugInsWithSameAssembly(string assemblyName)
        {
            List<string> ret = new List<string>();
            foreach (DataGridViewRow row in this.PlugInGrid.Rows)
            {
                // Cells[4] holds the assembly and Cells[1] the plug-in name, following the column
                // order set in LoadCells.
                if (String.Compare(row.Cells[4].Value.ToString(),assemblyName,true) == 0)
                {
                    string plugInName = row.Cells[1].Value.ToString();
                    ret.Add(plugInName);
                }

            }
            return ret.ToArray();
        }

        /// <summary>
        /// Handles clicks on the per-row button. It confirms with the user, uninstalls every
        /// plug-in that shares the clicked row's assembly, and then rebuilds the grid.
        /// </summary>
        private void PlugInGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

            // Header clicks arrive with RowIndex -1, and both helper checks reject them.
            if (this.IsANonHeaderLinkCell(e))
                return;


            if (this.IsANonHeaderButtonCell(e))
            {
                object cell = this.PlugInGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];

                if (cell is DBNull)
                    return;
                DataGridViewDisableButtonCell btnEnable = (DataGridViewDisableButtonCell)cell;
                // Disabled cells still raise CellContentClick, so this check is what stops clicks
                // on "Restart" rows and on rows without an installer file.
                if (!btnEnable.Enabled)
                    return;

                // Retrieve the button values. 
                string dataValue = btnEnable.Value.ToString();
                cell = this.PlugInGrid.Rows[e.RowIndex].Cells[1].Value;
                string name=cell.ToString();




                // Column 0 is the only button column added in LoadCells.
                if (e.ColumnIndex == 0)
                {
                    string assemblyName=this.PlugInGrid.Rows[e.RowIndex].Cells[4].Value.ToString();
                    string[] pluginNames=GetPlugInsWithSameAssembly(assemblyName);
                    string msg="";
                    // The list always contains the clicked row itself, so more than one entry
                    // means other plug-ins share this assembly and will go with it.
                    if (pluginNames.Length > 1)
                    {
                        string names="";
                        foreach (string pluginName in pluginNames)
                        {
                            if (names.Length == 0)
                            {
                                names = pluginName;
                            }
                            else
                            {
                                // Names are separated with carriage returns, so the message box
                                // shows one name per line.
                                names = names + "\r" + pluginName;
                            }
                        }

                        msg="Removing this Plug-in will also remove other Plug-ins since they are within the same assembly.\r";
                        msg +="Do you want to Uninstall the following plug-ins?\r\r" + names;
                    }
                    else
                    {
                        msg=string.Format("Do you want to Uninstall the {0} plug-in?", name);
                    }

                    if (MessageBox.Show(msg, "Uninstall Plug-in", MessageBoxButtons.YesNo,MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        bool blnNeedsAppRestart = false;
                        string errorMessage = "";
                        // The uninstall is driven by the same "<assembly>.installer.xml" path that
                        // enabled the button in LoadExtensionData.
                        if (!PlugInHelper.UnInstallPlugin(System.IO.Path.Combine(ExtensionHandlerBase.PlugInFolderPath, assemblyName + ".installer.xml"), Application.ProductName, out blnNeedsAppRestart, out errorMessage))
                        {
                            // errorMessage returned by PlugInHelper is not shown here; the user
                            // sees only a generic message.
                            MessageBox.Show("Unable to Uninstall Plug-in", "Uninstall Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // The grid is refreshed before the result message so that a plug-in
                        // needing a restart already shows its "Restart" state.
                        LoadExtensionData();
                        if (blnNeedsAppRestart)
                        {
                            MessageBox.Show("Please re-start application to complete uninstall of plug-in.", "Uninstall Plug-in", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Plug-in successfully uninstalled.", "Uninstall Plug-in", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }

                }
            }




            
        }

        /// <summary>
        /// True only for non-header cells in a link column.
        /// </summary>
        private bool IsANonHeaderLinkCell(DataGridViewCellEventArgs cellEvent)
        {

            if (this.PlugInGrid.Columns[cellEvent.ColumnIndex] is DataGridViewLinkColumn &&
                cellEvent.RowIndex != -1)
            {

                return true;
            }

            return false;
        }
        

        /// <summary>
        /// True only for non-header cells whose column is a DataGridViewButtonColumn.
        /// </summary>
        private bool IsANonHeaderButtonCell(DataGridViewCellEventArgs cellEvent)
        {

            if (this.PlugInGrid.Columns[cellEvent.ColumnIndex] is DataGridViewButtonColumn &&
                cellEvent.RowIndex != -1)
            {

                return true;
            }

            return false;
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog browse=new OpenFileDialog();
            browse.Title = "Install Plug-in";
            browse.CheckFileExists = true;
            browse.CheckPathExists = true;
            // The filter limits the dialog to "*.eftp" files, and it opens in the plug-in folder.
            browse.DefaultExt = ".eftp";
            browse.InitialDirectory = ExtensionHandlerBase.PlugInFolderPath;
            browse.Multiselect = false;
            browse.Filter ="EFTP Plug-ins|*.eftp";
            browse.AddExtension = true;

            if (browse.ShowDialog() == DialogResult.OK)
            {
                // Setting the text fires txtFilePath_TextChanged, which enables Install.
                this.txtFilePath.Text = browse.FileName;

            }            
        }

        private void cmdInstall_Click(object sender, EventArgs e)
        {
            string fullFilename = txtFilePath.Text;
            // The path may have been typed by hand, so it is checked again before installing.
            if (!System.IO.File.Exists(fullFilename))
            {
                MessageBox.Show("Plug-in file does not exist, please select the plug-in installer file", "Plug-in installer not found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string errorMessage = "";
            bool blnNeedsAppRestart = false;
            // A failed install is only logged under the extension category. The form shows no
            // message for it, and the path stays in the box.
            if (!PlugInHelper.InstallPlugin(fullFilename, Application.ProductName, out blnNeedsAppRestart, out errorMessage))
            {
                Logger.Write(errorMessage, Categories.EXTENSION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
                return;
            }
            // When a restart is needed, the method returns early: it does not rescan extensions
            // and does not clear the path box.
            if (blnNeedsAppRestart)
            {
                MessageBox.Show("Please re-start the application to complete installation.", "Application restart required", MessageBoxButtons.OK, MessageBoxIcon.Information);


                return;
            }
            // Without a restart, processEmail is asked to check for extensions again so the new
            // plug-in can be loaded in this session.
            this.processEmail.CheckForExtensions();
            this.txtFilePath.Text = "";

            MessageBox.Show("Plug-in has been installed successfully", "Plug-in Installation", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        private void txtFilePath_TextChanged(object sender, EventArgs e)
        {
            // Install is enabled by any non-empty text; whether the file exists is checked only
            // when Install is clicked.
            this.cmdInstall.Enabled = this.txtFilePath.Text.Length > 0;
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Extensions_Resize(object sender, EventArgs e)
        {
            // Centres the install panel horizontally. Example: a form width of 611 and a panel
            // width of 551 give Left = 30.
            this.panelInstall.Left = (this.Width - panelInstall.Width) / 2;
        }

    }
}
