namespace com.torratia.common.controls.windows
{
    partial class UpdatesAvailable
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvUpdatesAvailable = new System.Windows.Forms.DataGridView();
            this.chkUpdateSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.CurrentVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UpdateType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Target = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FullPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblVersionNum = new System.Windows.Forms.Label();
            this.chkNoAutoDownload = new System.Windows.Forms.CheckBox();
            this.lblAvailableUpdates = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUpdatesAvailable)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvUpdatesAvailable
            // 
            this.dgvUpdatesAvailable.AllowUserToAddRows = false;
            this.dgvUpdatesAvailable.AllowUserToDeleteRows = false;
            this.dgvUpdatesAvailable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvUpdatesAvailable.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvUpdatesAvailable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUpdatesAvailable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.chkUpdateSelected,
            this.CurrentVersion,
            this.UpdateType,
            this.Target,
            this.Description,
            this.FullPath});
            this.dgvUpdatesAvailable.Location = new System.Drawing.Point(12, 31);
            this.dgvUpdatesAvailable.Name = "dgvUpdatesAvailable";
            this.dgvUpdatesAvailable.ReadOnly = true;
            this.dgvUpdatesAvailable.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvUpdatesAvailable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvUpdatesAvailable.Size = new System.Drawing.Size(558, 150);
            this.dgvUpdatesAvailable.TabIndex = 0;
            // 
            // chkUpdateSelected
            // 
            this.chkUpdateSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.chkUpdateSelected.FalseValue = "0";
            this.chkUpdateSelected.HeaderText = "Upd";
            this.chkUpdateSelected.IndeterminateValue = "0";
            this.chkUpdateSelected.Name = "chkUpdateSelected";
            this.chkUpdateSelected.ReadOnly = true;
            this.chkUpdateSelected.TrueValue = "1";
            this.chkUpdateSelected.Width = 30;
            // 
            // CurrentVersion
            // 
            this.CurrentVersion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CurrentVersion.HeaderText = "Current";
            this.CurrentVersion.Name = "CurrentVersion";
            this.CurrentVersion.ReadOnly = true;
            this.CurrentVersion.Width = 80;
            // 
            // UpdateType
            // 
            this.UpdateType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.UpdateType.HeaderText = "Type";
            this.UpdateType.Name = "UpdateType";
            this.UpdateType.ReadOnly = true;
            this.UpdateType.Width = 50;
            // 
            // Target
            // 
            this.Target.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Target.HeaderText = "Target";
            this.Target.Name = "Target";
            this.Target.ReadOnly = true;
            this.Target.Width = 120;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            this.Description.DefaultCellStyle = dataGridViewCellStyle1;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.Width = 140;
            // 
            // FullPath
            // 
            this.FullPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.FullPath.HeaderText = "Full Path";
            this.FullPath.Name = "FullPath";
            this.FullPath.ReadOnly = true;
            this.FullPath.Width = 200;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(180, 201);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(77, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&Update";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnUpdateHandler);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(279, 201);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancelHandler);
            // 
            // lblVersionNum
            // 
            this.lblVersionNum.AutoSize = true;
            this.lblVersionNum.Location = new System.Drawing.Point(44, 6);
            this.lblVersionNum.Name = "lblVersionNum";
            this.lblVersionNum.Size = new System.Drawing.Size(46, 13);
            this.lblVersionNum.TabIndex = 5;
            this.lblVersionNum.Text = "Version";
            // 
            // chkNoAutoDownload
            // 
            this.chkNoAutoDownload.AutoSize = true;
            this.chkNoAutoDownload.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.chkNoAutoDownload.Location = new System.Drawing.Point(12, 187);
            this.chkNoAutoDownload.Name = "chkNoAutoDownload";
            this.chkNoAutoDownload.Size = new System.Drawing.Size(185, 17);
            this.chkNoAutoDownload.TabIndex = 8;
            this.chkNoAutoDownload.Text = "Do not auto download new updates.";
            this.chkNoAutoDownload.UseVisualStyleBackColor = true;
            // 
            // lblAvailableUpdates
            // 
            this.lblAvailableUpdates.AutoSize = true;
            this.lblAvailableUpdates.Location = new System.Drawing.Point(12, 15);
            this.lblAvailableUpdates.Name = "lblAvailableUpdates";
            this.lblAvailableUpdates.Size = new System.Drawing.Size(269, 13);
            this.lblAvailableUpdates.TabIndex = 9;
            this.lblAvailableUpdates.Text = "Listed below are item that should be updated on your";
            // 
            // UpdatesAvailable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 228);
            this.Controls.Add(this.lblAvailableUpdates);
            this.Controls.Add(this.chkNoAutoDownload);
            this.Controls.Add(this.lblVersionNum);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgvUpdatesAvailable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdatesAvailable";
            this.Text = "Updates Available";
            ((System.ComponentModel.ISupportInitialize)(this.dgvUpdatesAvailable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvUpdatesAvailable;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridViewCheckBoxColumn chkUpdateSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn CurrentVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn UpdateType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Target;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewTextBoxColumn FullPath;
        private System.Windows.Forms.Label lblVersionNum;
        private System.Windows.Forms.CheckBox chkNoAutoDownload;
        private System.Windows.Forms.Label lblAvailableUpdates;
    }
}
