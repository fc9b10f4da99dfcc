namespace com.torratia.eftp.server.controls {
    partial class ActionRowItem {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.actionObject = new System.Windows.Forms.ComboBox();
            this.actionValue = new System.Windows.Forms.ComboBox();
            this.cmdAdd = new System.Windows.Forms.Button();
            this.cmdRemove = new System.Windows.Forms.Button();
            this.errorProviderMatchObject = new System.Windows.Forms.ErrorProvider(this.components);
            this.actionTarget = new System.Windows.Forms.ComboBox();
            this.panelBrowse = new System.Windows.Forms.Panel();
            this.cmdFileBrowse = new System.Windows.Forms.Button();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.txtEmailAddress = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMatchObject)).BeginInit();
            this.panelBrowse.SuspendLayout();
            this.SuspendLayout();
            // 
            // actionObject
            // 
            this.actionObject.CausesValidation = false;
            this.actionObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.actionObject.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.actionObject.FormattingEnabled = true;
            this.actionObject.Location = new System.Drawing.Point(3, 3);
            this.actionObject.Name = "actionObject";
            this.actionObject.Size = new System.Drawing.Size(207, 24);
            this.actionObject.TabIndex = 0;
            this.actionObject.SelectionChangeCommitted += new System.EventHandler(this.ActionObject_SelectionChangeCommitted);
            this.actionObject.SelectedIndexChanged += new System.EventHandler(this.ActionObject_SelectedIndexChanged);
            // 
            // actionValue
            // 
            this.actionValue.CausesValidation = false;
            this.actionValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.actionValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.actionValue.FormattingEnabled = true;
            this.actionValue.Location = new System.Drawing.Point(423, 3);
            this.actionValue.Name = "actionValue";
            this.actionValue.Size = new System.Drawing.Size(207, 24);
            this.actionValue.TabIndex = 1;
            this.actionValue.SelectedIndexChanged += new System.EventHandler(this.ActionValue_SelectedIndexChanged);
            // 
            // cmdAdd
            // 
            this.cmdAdd.CausesValidation = false;
            this.cmdAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdAdd.Location = new System.Drawing.Point(636, 4);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(26, 23);
            this.cmdAdd.TabIndex = 3;
            this.cmdAdd.Text = "+";
            this.cmdAdd.UseVisualStyleBackColor = true;
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // cmdRemove
            // 
            this.cmdRemove.CausesValidation = false;
            this.cmdRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdRemove.Location = new System.Drawing.Point(676, 4);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Size = new System.Drawing.Size(26, 23);
            this.cmdRemove.TabIndex = 4;
            this.cmdRemove.Text = "-";
            this.cmdRemove.UseVisualStyleBackColor = true;
            this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
            // 
            // errorProviderMatchObject
            // 
            this.errorProviderMatchObject.ContainerControl = this;
            // 
            // actionTarget
            // 
            this.actionTarget.CausesValidation = false;
            this.actionTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.actionTarget.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.actionTarget.FormattingEnabled = true;
            this.actionTarget.Location = new System.Drawing.Point(216, 4);
            this.actionTarget.Name = "actionTarget";
            this.actionTarget.Size = new System.Drawing.Size(201, 24);
            this.actionTarget.TabIndex = 5;
            this.actionTarget.SelectedIndexChanged += new System.EventHandler(this.actionTarget_SelectedIndexChanged);
            // 
            // panelBrowse
            // 
            this.panelBrowse.Controls.Add(this.cmdFileBrowse);
            this.panelBrowse.Controls.Add(this.txtFilePath);
            this.panelBrowse.Location = new System.Drawing.Point(423, 4);
            this.panelBrowse.Margin = new System.Windows.Forms.Padding(0);
            this.panelBrowse.Name = "panelBrowse";
            this.panelBrowse.Size = new System.Drawing.Size(207, 32);
            this.panelBrowse.TabIndex = 6;
            this.panelBrowse.Visible = false;
            // 
            // cmdFileBrowse
            // 
            this.cmdFileBrowse.Location = new System.Drawing.Point(143, 0);
            this.cmdFileBrowse.Name = "cmdFileBrowse";
            this.cmdFileBrowse.Size = new System.Drawing.Size(61, 23);
            this.cmdFileBrowse.TabIndex = 1;
            this.cmdFileBrowse.Text = "Browse";
            this.cmdFileBrowse.UseVisualStyleBackColor = true;
            this.cmdFileBrowse.Click += new System.EventHandler(this.cmdFileBrowse_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFilePath.Location = new System.Drawing.Point(3, 1);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(134, 22);
            this.txtFilePath.TabIndex = 0;
            // 
            // txtEmailAddress
            // 
            this.txtEmailAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmailAddress.Location = new System.Drawing.Point(216, 6);
            this.txtEmailAddress.Name = "txtEmailAddress";
            this.txtEmailAddress.Size = new System.Drawing.Size(201, 22);
            this.txtEmailAddress.TabIndex = 7;
            this.txtEmailAddress.Visible = false;
            // 
            // ActionRowItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBrowse);
            this.Controls.Add(this.actionTarget);
            this.Controls.Add(this.cmdRemove);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.actionValue);
            this.Controls.Add(this.actionObject);
            this.Controls.Add(this.txtEmailAddress);
            this.Name = "ActionRowItem";
            this.Size = new System.Drawing.Size(705, 32);
            this.Load += new System.EventHandler(this.ActionRowItem_Load);
            this.Validated += new System.EventHandler(this.ActionRowItem_Validated);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.ActionRowItem_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMatchObject)).EndInit();
            this.panelBrowse.ResumeLayout(false);
            this.panelBrowse.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox actionObject;
        private System.Windows.Forms.ComboBox actionValue;
        private System.Windows.Forms.Button cmdAdd;
        private System.Windows.Forms.Button cmdRemove;
        private System.Windows.Forms.ErrorProvider errorProviderMatchObject;
        private System.Windows.Forms.ComboBox actionTarget;
        private System.Windows.Forms.Panel panelBrowse;
        private System.Windows.Forms.Button cmdFileBrowse;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.TextBox txtEmailAddress;
    }
}
