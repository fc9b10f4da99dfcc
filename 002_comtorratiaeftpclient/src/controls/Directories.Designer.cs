using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.XPath;

using com.torratia.eftp.client.Properties;

using com.torratia.common.controls;
using com.torratia.filetransfer;
using com.torratia.filetransfer.custom;
using com.torratia.logginghandler;

using com.torratia.emaillistener;
using com.torratia.emaillibrary;

namespace com.torratia.eftp.client.controls
{
    public partial class Directories : UserControl
    {
        public delegate void StatusMessageEventHandler(object source, string message);
        public delegate void TreeFolderLoadedEventHandler(TreeNode rootNode);

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Directories));
            this.panelHeader = new System.Windows.Forms.Panel();
            this.cmdSearch = new System.Windows.Forms.Button();
            this.formImages = new System.Windows.Forms.ImageList(this.components);
            this.cbAlwaysRetrieveFullFolderStructure = new System.Windows.Forms.CheckBox();
            this.cmdLocalBrowse = new System.Windows.Forms.Button();
            this.cmdRefresh = new System.Windows.Forms.Button();
            this.cmdHome = new System.Windows.Forms.Button();
            this.chkIncludeSize = new System.Windows.Forms.CheckBox();
            this.cmdUpFolder = new System.Windows.Forms.Button();
            this.cboPath = new System.Windows.Forms.ComboBox();
            this.lblDesc = new System.Windows.Forms.Label();
            this.panelMain = new System.Windows.Forms.Panel();
            this.remoteContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCreateDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.expandDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.expandAllSubdirectoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorSearch = new System.Windows.Forms.ToolStripSeparator();
            this.openContainingFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorOpenContainingFolder = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startRootFromHereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeFolderImageList = new System.Windows.Forms.ImageList(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.localDirectoryLoad = new System.ComponentModel.BackgroundWorker();
            this.loading = new System.Windows.Forms.PictureBox();
            this.treeFolder = new TreeViewMS();
            this.panelHeader.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.remoteContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loading)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.cmdSearch);
            this.panelHeader.Controls.Add(this.cbAlwaysRetrieveFullFolderStructure);
            this.panelHeader.Controls.Add(this.cmdLocalBrowse);
            this.panelHeader.Controls.Add(this.cmdRefresh);
            this.panelHeader.Controls.Add(this.cmdHome);
            this.panelHeader.Controls.Add(this.chkIncludeSize);
            this.panelHeader.Controls.Add(this.cmdUpFolder);
            this.panelHeader.Controls.Add(this.cboPath);
            this.panelHeader.Controls.Add(this.lblDesc);
            this.panelHeader.Location = new System.Drawing.Point(3, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(391, 50);
            this.panelHeader.TabIndex = 0;
            // 
            // cmdSearch
            // 
            this.cmdSearch.FlatAppearance.BorderSize = 0;
            this.cmdSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdSearch.ImageIndex = 1;
            this.cmdSearch.ImageList = this.formImages;
            this.cmdSearch.Location = new System.Drawing.Point(98, 24);
            this.cmdSearch.Name = "cmdSearch";
            this.cmdSearch.Size = new System.Drawing.Size(25, 25);
            this.cmdSearch.TabIndex = 8;
            this.cmdSearch.UseVisualStyleBackColor = true;
            this.cmdSearch.Click += new System.EventHandler(this.cmdSearch_Click);
            // 
            // formImages
            // 
            this.formImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("formImages.ImageStream")));
            this.formImages.TransparentColor = System.Drawing.Color.Transparent;
            this.formImages.Images.SetKeyName(0, "upFolder");
            this.formImages.Images.SetKeyName(1, "search");
            this.formImages.Images.SetKeyName(2, "refresh");
            // 
            // cbAlwaysRetrieveFullFolderStructure
            // 
            this.cbAlwaysRetrieveFullFolderStructure.AutoSize = true;
            this.cbAlwaysRetrieveFullFolderStructure.Location = new System.Drawing.Point(238, 30);
            this.cbAlwaysRetrieveFullFolderStructure.Name = "cbAlwaysRetrieveFullFolderStructure";
            this.cbAlwaysRetrieveFullFolderStructure.Size = new System.Drawing.Size(120, 17);
            this.cbAlwaysRetrieveFullFolderStructure.TabIndex = 7;
            this.cbAlwaysRetrieveFullFolderStructure.Text = "Full Folder Structure";
            this.cbAlwaysRetrieveFullFolderStructure.UseVisualStyleBackColor = true;
            this.cbAlwaysRetrieveFullFolderStructure.CheckedChanged += new System.EventHandler(this.cbAlwaysRetrieveFullFolderStructure_CheckedChanged);
            // 
            // cmdLocalBrowse
            // 
            this.cmdLocalBrowse.Location = new System.Drawing.Point(341, 1);
            this.cmdLocalBrowse.Name = "cmdLocalBrowse";
            this.cmdLocalBrowse.Size = new System.Drawing.Size(51, 23);
            this.cmdLocalBrowse.TabIndex = 6;
            this.cmdLocalBrowse.Text = "Browse";
            this.cmdLocalBrowse.UseVisualStyleBackColor = true;
            this.cmdLocalBrowse.Click += new System.EventHandler(this.cmdLocalBrowse_Click);
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.FlatAppearance.BorderSize = 0;
            this.cmdRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdRefresh.ImageIndex = 2;
            this.cmdRefresh.ImageList = this.formImages;
            this.cmdRefresh.Location = new System.Drawing.Point(68, 24);
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.Size = new System.Drawing.Size(25, 25);
            this.cmdRefresh.TabIndex = 5;
            this.cmdRefresh.UseVisualStyleBackColor = true;
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            // 
            // cmdHome
            // 
            this.cmdHome.Location = new System.Drawing.Point(344, 1);
            this.cmdHome.Name = "cmdHome";
            this.cmdHome.Size = new System.Drawing.Size(44, 23);
            this.cmdHome.TabIndex = 4;
            this.cmdHome.Text = "Home";
            this.cmdHome.UseVisualStyleBackColor = true;
            this.cmdHome.Click += new System.EventHandler(this.cmdHome_Click);
            // 
            // chkIncludeSize
            // 
            this.chkIncludeSize.AutoSize = true;
            this.chkIncludeSize.Location = new System.Drawing.Point(135, 30);
            this.chkIncludeSize.Name = "chkIncludeSize";
            this.chkIncludeSize.Size = new System.Drawing.Size(81, 17);
            this.chkIncludeSize.TabIndex = 3;
            this.chkIncludeSize.Text = "Show Sizes";
            this.chkIncludeSize.UseVisualStyleBackColor = true;
            this.chkIncludeSize.Click += new System.EventHandler(this.chkIncludeSize_Click);
            // 
            // cmdUpFolder
            // 
            this.cmdUpFolder.FlatAppearance.BorderSize = 0;
            this.cmdUpFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdUpFolder.ImageIndex = 0;
            this.cmdUpFolder.ImageList = this.formImages;
            this.cmdUpFolder.Location = new System.Drawing.Point(37, 24);
            this.cmdUpFolder.Name = "cmdUpFolder";
            this.cmdUpFolder.Size = new System.Drawing.Size(25, 25);
            this.cmdUpFolder.TabIndex = 2;
            this.cmdUpFolder.UseVisualStyleBackColor = true;
            this.cmdUpFolder.Click += new System.EventHandler(this.cmdUpFolder_Click);
            // 
            // cboPath
            // 
            this.cboPath.FormattingEnabled = true;
            this.cboPath.Location = new System.Drawing.Point(62, 3);
            this.cboPath.Name = "cboPath";
            this.cboPath.Size = new System.Drawing.Size(276, 21);
            this.cboPath.TabIndex = 1;
            this.cboPath.SelectionChangeCommitted += new System.EventHandler(this.cboPath_SelectionChangeCommitted);
            this.cboPath.SelectedIndexChanged += new System.EventHandler(this.cboPath_SelectedIndexChanged);
            this.cboPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboPath_KeyDown);
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDesc.Location = new System.Drawing.Point(3, 4);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(46, 16);
            this.lblDesc.TabIndex = 0;
            this.lblDesc.Text = "Local";
            // 
            // panelMain
            // 
            this.panelMain.AutoSize = true;
            this.panelMain.Controls.Add(this.loading);
            this.panelMain.Controls.Add(this.treeFolder);
            this.panelMain.Location = new System.Drawing.Point(3, 49);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(394, 286);
            this.panelMain.TabIndex = 1;
            // 
            // remoteContextMenuStrip
            // 
            this.remoteContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDownload,
            this.toolStripSeparator1,
            this.toolStripMenuItemCreateDirectory,
            this.toolStripSeparator5,
            this.copyToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator2,
            this.expandDirectoryToolStripMenuItem,
            this.toolStripSeparator4,
            this.expandAllSubdirectoriesToolStripMenuItem,
            this.toolStripSeparator3,
            this.searchToolStripMenuItem,
            this.toolStripSeparatorSearch,
            this.openContainingFolderToolStripMenuItem,
            this.toolStripSeparatorOpenContainingFolder,
            this.toolStripMenuItemDelete,
            this.toolStripMenuItemRename,
            this.resetToolStripMenuItem,
            this.startRootFromHereToolStripMenuItem});
            this.remoteContextMenuStrip.Name = "remoteContextMenuStrip";
            this.remoteContextMenuStrip.Size = new System.Drawing.Size(207, 332);
            this.remoteContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.remoteContextMenuStrip_Opening);
            // 
            // toolStripMenuItemDownload
            // 
            this.toolStripMenuItemDownload.Name = "toolStripMenuItemDownload";
            this.toolStripMenuItemDownload.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemDownload.Text = "Download";
            this.toolStripMenuItemDownload.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(203, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // toolStripMenuItemCreateDirectory
            // 
            this.toolStripMenuItemCreateDirectory.Name = "toolStripMenuItemCreateDirectory";
            this.toolStripMenuItemCreateDirectory.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemCreateDirectory.Text = "Create Directory";
            this.toolStripMenuItemCreateDirectory.Click += new System.EventHandler(this.toolStripMenuItemCreateDirectory_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(203, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Visible = false;
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(203, 6);
            // 
            // expandDirectoryToolStripMenuItem
            // 
            this.expandDirectoryToolStripMenuItem.Name = "expandDirectoryToolStripMenuItem";
            this.expandDirectoryToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.expandDirectoryToolStripMenuItem.Text = "Expand  Directory";
            this.expandDirectoryToolStripMenuItem.Click += new System.EventHandler(this.expandDirectoryToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(203, 6);
            // 
            // expandAllSubdirectoriesToolStripMenuItem
            // 
            this.expandAllSubdirectoriesToolStripMenuItem.Name = "expandAllSubdirectoriesToolStripMenuItem";
            this.expandAllSubdirectoriesToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.expandAllSubdirectoriesToolStripMenuItem.Text = "Expand All Subdirectories";
            this.expandAllSubdirectoriesToolStripMenuItem.Click += new System.EventHandler(this.expandAllSubdirectoriesToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(203, 6);
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.searchToolStripMenuItem.Text = "Search";
            this.searchToolStripMenuItem.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            // 
            // toolStripSeparatorSearch
            // 
            this.toolStripSeparatorSearch.Name = "toolStripSeparatorSearch";
            this.toolStripSeparatorSearch.Size = new System.Drawing.Size(203, 6);
            // 
            // openContainingFolderToolStripMenuItem
            // 
            this.openContainingFolderToolStripMenuItem.Name = "openContainingFolderToolStripMenuItem";
            this.openContainingFolderToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.openContainingFolderToolStripMenuItem.Text = "Open Folder in Explorer";
            this.openContainingFolderToolStripMenuItem.Click += new System.EventHandler(this.openContainingFolderToolStripMenuItem_Click);
            // 
            // toolStripSeparatorOpenContainingFolder
            // 
            this.toolStripSeparatorOpenContainingFolder.Name = "toolStripSeparatorOpenContainingFolder";
            this.toolStripSeparatorOpenContainingFolder.Size = new System.Drawing.Size(203, 6);
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            this.toolStripMenuItemDelete.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemDelete.Text = "Delete";
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // toolStripMenuItemRename
            // 
            this.toolStripMenuItemRename.Name = "toolStripMenuItemRename";
            this.toolStripMenuItemRename.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemRename.Text = "Rename";
            this.toolStripMenuItemRename.Click += new System.EventHandler(this.toolStripMenuItemRename_Click);
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.resetToolStripMenuItem.Text = "Reset";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // startRootFromHereToolStripMenuItem
            // 
            this.startRootFromHereToolStripMenuItem.Name = "startRootFromHereToolStripMenuItem";
            this.startRootFromHereToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.startRootFromHereToolStripMenuItem.Text = "Start Root from Here";
            this.startRootFromHereToolStripMenuItem.Click += new System.EventHandler(this.startRootFromHereToolStripMenuItem_Click);
            // 
            // treeFolderImageList
            // 
            this.treeFolderImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeFolderImageList.ImageStream")));
            this.treeFolderImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeFolderImageList.Images.SetKeyName(0, "folder.jpg");
            this.treeFolderImageList.Images.SetKeyName(1, "file.jpg");
            this.treeFolderImageList.Images.SetKeyName(2, "CD");
            this.treeFolderImageList.Images.SetKeyName(3, "Fixed");
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // localDirectoryLoad
            // 
            this.localDirectoryLoad.WorkerSupportsCancellation = true;
            this.localDirectoryLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.localDirectoryLoad_DoWork);
            this.localDirectoryLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.localDirectoryLoad_RunWorkerCompleted);
            // 
            // loading
            // 
            this.loading.Image = ((System.Drawing.Image)(resources.GetObject("loading.Image")));
            this.loading.InitialImage = ((System.Drawing.Image)(resources.GetObject("loading.InitialImage")));
            this.loading.Location = new System.Drawing.Point(150, 109);
            this.loading.Name = "loading";
            this.loading.Size = new System.Drawing.Size(122, 46);
            this.loading.TabIndex = 1;
            this.loading.TabStop = false;
            this.loading.Visible = false;
            // 
            // treeFolder
            // 
            this.treeFolder.AllowDrop = true;
            this.treeFolder.ContextMenuStrip = this.remoteContextMenuStrip;
            this.treeFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFolder.ImageIndex = 0;
            this.treeFolder.ImageList = this.treeFolderImageList;
            this.treeFolder.Location = new System.Drawing.Point(0, 0);
            this.treeFolder.Name = "treeFolder";
            this.treeFolder.SelectedImageIndex = 0;
            this.treeFolder.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("treeFolder.SelectedNodes")));
            this.treeFolder.ShowNodeToolTips = true;
            this.treeFolder.Size = new System.Drawing.Size(394, 286);
            this.treeFolder.TabIndex = 0;
            this.treeFolder.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.treeFolder_GiveFeedback);
            this.treeFolder.DragLeave += new System.EventHandler(this.treeFolder_DragLeave);
            this.treeFolder.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeFolder_AfterLabelEdit);
            this.treeFolder.DoubleClick += new System.EventHandler(this.treeFolder_DoubleClick);
            this.treeFolder.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeFolder_MouseUp);
            this.treeFolder.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeFolder_DragDrop);
            this.treeFolder.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeFolder_AfterSelect);
            this.treeFolder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeFolder_MouseDown);
            this.treeFolder.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeFolder_DragEnter);
            this.treeFolder.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeFolder_BeforeLabelEdit);
            this.treeFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeFolder_KeyDown);
            this.treeFolder.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeFolder_ItemDrag);
            this.treeFolder.DragOver += new System.Windows.Forms.DragEventHandler(this.treeFolder_DragOver);
            // 
            // Directories
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelHeader);
            this.Name = "Directories";
            this.Size = new System.Drawing.Size(400, 338);
            this.Load += new System.EventHandler(this.Directories_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Directories_MouseDown);
            this.Resize += new System.EventHandler(this.Directories_Resize);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.remoteContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
