namespace com.torratia.eftp.server.windows
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.cboEmailAccounts = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmdFilterLog = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cmdNewFilter = new System.Windows.Forms.Button();
            this.cmdEditFilter = new System.Windows.Forms.Button();
            this.cmdDeleteFilter = new System.Windows.Forms.Button();
            this.cmdCopyFilter = new System.Windows.Forms.Button();
            this.cmdMoveUp = new System.Windows.Forms.Button();
            this.cmdMoveDown = new System.Windows.Forms.Button();
            this.filtersGrid = new System.Windows.Forms.DataGridView();
            this.checkBox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.filterNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.emailActionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.emailAccountIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.filtersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cmdEditAccount = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.filtersGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filtersBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // cboEmailAccounts
            // 
            this.cboEmailAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEmailAccounts.FormattingEnabled = true;
            this.cboEmailAccounts.Location = new System.Drawing.Point(83, 9);
            this.cboEmailAccounts.Name = "cboEmailAccounts";
            this.cboEmailAccounts.Size = new System.Drawing.Size(245, 21);
            this.cboEmailAccounts.TabIndex = 0;
            this.cboEmailAccounts.SelectedIndexChanged += new System.EventHandler(this.cboEmailAccounts_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(13, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "&Filters for:";
            // 
            // cmdFilterLog
            // 
            this.cmdFilterLog.Location = new System.Drawing.Point(563, 9);
            this.cmdFilterLog.Name = "cmdFilterLog";
            this.cmdFilterLog.Size = new System.Drawing.Size(75, 23);
            this.cmdFilterLog.TabIndex = 2;
            this.cmdFilterLog.Text = "Filter &Logs";
            this.cmdFilterLog.UseVisualStyleBackColor = true;
            this.cmdFilterLog.Click += new System.EventHandler(this.cmdFilterLog_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(16, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(360, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Enabled filters are run automatically in the order shown below:";
            // 
            // cmdNewFilter
            // 
            this.cmdNewFilter.Location = new System.Drawing.Point(563, 63);
            this.cmdNewFilter.Name = "cmdNewFilter";
            this.cmdNewFilter.Size = new System.Drawing.Size(75, 23);
            this.cmdNewFilter.TabIndex = 5;
            this.cmdNewFilter.Text = "&New Filter";
            this.cmdNewFilter.UseVisualStyleBackColor = true;
            this.cmdNewFilter.Click += new System.EventHandler(this.cmdNewFilter_Click);
            // 
            // cmdEditFilter
            // 
            this.cmdEditFilter.Location = new System.Drawing.Point(563, 92);
            this.cmdEditFilter.Name = "cmdEditFilter";
            this.cmdEditFilter.Size = new System.Drawing.Size(75, 23);
            this.cmdEditFilter.TabIndex = 6;
            this.cmdEditFilter.Text = "&Edit...";
            this.cmdEditFilter.UseVisualStyleBackColor = true;
            this.cmdEditFilter.Click += new System.EventHandler(this.cmdEditFilter_Click);
            // 
            // cmdDeleteFilter
            // 
            this.cmdDeleteFilter.Location = new System.Drawing.Point(563, 121);
            this.cmdDeleteFilter.Name = "cmdDeleteFilter";
            this.cmdDeleteFilter.Size = new System.Drawing.Size(75, 23);
            this.cmdDeleteFilter.TabIndex = 7;
            this.cmdDeleteFilter.Text = "Dele&te";
            this.cmdDeleteFilter.UseVisualStyleBackColor = true;
            this.cmdDeleteFilter.Click += new System.EventHandler(this.cmdDeleteFilter_Click);
            // 
            // cmdCopyFilter
            // 
            this.cmdCopyFilter.Location = new System.Drawing.Point(563, 166);
            this.cmdCopyFilter.Name = "cmdCopyFilter";
            this.cmdCopyFilter.Size = new System.Drawing.Size(75, 23);
            this.cmdCopyFilter.TabIndex = 8;
            this.cmdCopyFilter.Text = "&Copy to...";
            this.cmdCopyFilter.UseVisualStyleBackColor = true;
            this.cmdCopyFilter.Click += new System.EventHandler(this.cmdCopyFilter_Click);
            // 
            // cmdMoveUp
            // 
            this.cmdMoveUp.Location = new System.Drawing.Point(563, 216);
            this.cmdMoveUp.Name = "cmdMoveUp";
            this.cmdMoveUp.Size = new System.Drawing.Size(75, 23);
            this.cmdMoveUp.TabIndex = 9;
            this.cmdMoveUp.Text = "Move &Up";
            this.cmdMoveUp.UseVisualStyleBackColor = true;
            this.cmdMoveUp.Click += new System.EventHandler(this.cmdMoveUp_Click);
            // 
            // cmdMoveDown
            // 
            this.cmdMoveDown.Location = new System.Drawing.Point(563, 245);
            this.cmdMoveDown.Name = "cmdMoveDown";
            this.cmdMoveDown.Size = new System.Drawing.Size(75, 23);
            this.cmdMoveDown.TabIndex = 10;
            this.cmdMoveDown.Text = "Move &Down";
            this.cmdMoveDown.UseVisualStyleBackColor = true;
            this.cmdMoveDown.Click += new System.EventHandler(this.cmdMoveDown_Click);
            // 
            // filtersGrid
            // 
            this.filtersGrid.AllowUserToAddRows = false;
            this.filtersGrid.AllowUserToDeleteRows = false;
            this.filtersGrid.AllowUserToOrderColumns = true;
            this.filtersGrid.AllowUserToResizeColumns = false;
            this.filtersGrid.AllowUserToResizeRows = false;
            this.filtersGrid.AutoGenerateColumns = false;
            this.filtersGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.filtersGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.filtersGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.filtersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.checkBox,
            this.filterNameDataGridViewTextBoxColumn,
            this.emailActionDataGridViewTextBoxColumn,
            this.colEnabled,
            this.emailAccountIDDataGridViewTextBoxColumn});
            this.filtersGrid.DataSource = this.filtersBindingSource;
            this.filtersGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.filtersGrid.Location = new System.Drawing.Point(19, 62);
            this.filtersGrid.MultiSelect = false;
            this.filtersGrid.Name = "filtersGrid";
            this.filtersGrid.RowHeadersVisible = false;
            this.filtersGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.filtersGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.filtersGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.filtersGrid.Size = new System.Drawing.Size(538, 266);
            this.filtersGrid.TabIndex = 13;
            this.filtersGrid.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.filtersGrid_RowsAdded);
            this.filtersGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.filtersGrid_CellEndEdit);
            this.filtersGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.filtersGrid_DataError);
            // 
            // checkBox
            // 
            this.checkBox.FillWeight = 10F;
            this.checkBox.HeaderText = "";
            this.checkBox.Name = "checkBox";
            this.checkBox.Width = 50;
            // 
            // filterNameDataGridViewTextBoxColumn
            // 
            this.filterNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.filterNameDataGridViewTextBoxColumn.DataPropertyName = "FilterName";
            this.filterNameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.filterNameDataGridViewTextBoxColumn.Name = "filterNameDataGridViewTextBoxColumn";
            // 
            // emailActionDataGridViewTextBoxColumn
            // 
            this.emailActionDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.emailActionDataGridViewTextBoxColumn.FillWeight = 30F;
            this.emailActionDataGridViewTextBoxColumn.HeaderText = "Action";
            this.emailActionDataGridViewTextBoxColumn.Name = "emailActionDataGridViewTextBoxColumn";
            this.emailActionDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.emailActionDataGridViewTextBoxColumn.Visible = false;
            // 
            // colEnabled
            // 
            this.colEnabled.DataPropertyName = "Enabled";
            this.colEnabled.FillWeight = 10F;
            this.colEnabled.HeaderText = "Enabled";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colEnabled.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colEnabled.Width = 50;
            // 
            // emailAccountIDDataGridViewTextBoxColumn
            // 
            this.emailAccountIDDataGridViewTextBoxColumn.DataPropertyName = "EmailAccountID";
            this.emailAccountIDDataGridViewTextBoxColumn.HeaderText = "EmailAccountID";
            this.emailAccountIDDataGridViewTextBoxColumn.Name = "emailAccountIDDataGridViewTextBoxColumn";
            this.emailAccountIDDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.emailAccountIDDataGridViewTextBoxColumn.Visible = false;
            this.emailAccountIDDataGridViewTextBoxColumn.Width = 5;
            // 
            // filtersBindingSource
            // 
            this.filtersBindingSource.DataMember = "Filters";
            this.filtersBindingSource.DataSource = typeof(com.torratia.emaillibrary.Persist);
            // 
            // cmdEditAccount
            // 
            this.cmdEditAccount.Location = new System.Drawing.Point(334, 9);
            this.cmdEditAccount.Name = "cmdEditAccount";
            this.cmdEditAccount.Size = new System.Drawing.Size(114, 23);
            this.cmdEditAccount.TabIndex = 14;
            this.cmdEditAccount.Text = "Edit Email Account";
            this.cmdEditAccount.UseVisualStyleBackColor = true;
            this.cmdEditAccount.Click += new System.EventHandler(this.cmdEditAccount_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.Location = new System.Drawing.Point(563, 305);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(75, 23);
            this.cmdClose.TabIndex = 15;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(643, 344);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.cmdEditAccount);
            this.Controls.Add(this.filtersGrid);
            this.Controls.Add(this.cmdMoveDown);
            this.Controls.Add(this.cmdMoveUp);
            this.Controls.Add(this.cmdCopyFilter);
            this.Controls.Add(this.cmdDeleteFilter);
            this.Controls.Add(this.cmdEditFilter);
            this.Controls.Add(this.cmdNewFilter);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmdFilterLog);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboEmailAccounts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Filters";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.filtersGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filtersBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox cboEmailAccounts;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button cmdFilterLog;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button cmdNewFilter;
        private System.Windows.Forms.Button cmdEditFilter;
        private System.Windows.Forms.Button cmdDeleteFilter;
        private System.Windows.Forms.Button cmdCopyFilter;
        private System.Windows.Forms.Button cmdMoveUp;
        private System.Windows.Forms.Button cmdMoveDown;
        private System.Windows.Forms.BindingSource filtersBindingSource;
        private System.Windows.Forms.DataGridView filtersGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn iDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn printerNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn saveFilePathDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button cmdEditAccount;
        private System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.DataGridViewCheckBoxColumn checkBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn filterNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn emailActionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colEnabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn emailAccountIDDataGridViewTextBoxColumn;
    }
}
