namespace com.torratia.eftp.server.windows
{
    partial class FilterRules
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFilterName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rbMatchAll = new System.Windows.Forms.RadioButton();
            this.rbMatchAny = new System.Windows.Forms.RadioButton();
            this.rbMatchAllMessages = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.panelMatch = new System.Windows.Forms.Panel();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.panelAction = new System.Windows.Forms.Panel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Filter Name:";
            // 
            // txtFilterName
            // 
            this.txtFilterName.Location = new System.Drawing.Point(87, 9);
            this.txtFilterName.Name = "txtFilterName";
            this.txtFilterName.Size = new System.Drawing.Size(346, 20);
            this.txtFilterName.TabIndex = 1;
            this.txtFilterName.Validating += new System.ComponentModel.CancelEventHandler(this.txtFilterName_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(9, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(179, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "For incoming messages which:";
            // 
            // rbMatchAll
            // 
            this.rbMatchAll.AutoSize = true;
            this.rbMatchAll.Checked = true;
            this.rbMatchAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbMatchAll.Location = new System.Drawing.Point(12, 71);
            this.rbMatchAll.Name = "rbMatchAll";
            this.rbMatchAll.Size = new System.Drawing.Size(142, 17);
            this.rbMatchAll.TabIndex = 3;
            this.rbMatchAll.TabStop = true;
            this.rbMatchAll.Text = "M&atch all of the following";
            this.rbMatchAll.UseVisualStyleBackColor = true;
            this.rbMatchAll.CheckedChanged += new System.EventHandler(this.rbMatchAll_CheckedChanged);
            // 
            // rbMatchAny
            // 
            this.rbMatchAny.AutoSize = true;
            this.rbMatchAny.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbMatchAny.Location = new System.Drawing.Point(160, 70);
            this.rbMatchAny.Name = "rbMatchAny";
            this.rbMatchAny.Size = new System.Drawing.Size(149, 17);
            this.rbMatchAny.TabIndex = 4;
            this.rbMatchAny.TabStop = true;
            this.rbMatchAny.Text = "Match any &of the following";
            this.rbMatchAny.UseVisualStyleBackColor = true;
            this.rbMatchAny.CheckedChanged += new System.EventHandler(this.rbMatchAny_CheckedChanged);
            // 
            // rbMatchAllMessages
            // 
            this.rbMatchAllMessages.AutoSize = true;
            this.rbMatchAllMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbMatchAllMessages.Location = new System.Drawing.Point(315, 70);
            this.rbMatchAllMessages.Name = "rbMatchAllMessages";
            this.rbMatchAllMessages.Size = new System.Drawing.Size(118, 17);
            this.rbMatchAllMessages.TabIndex = 5;
            this.rbMatchAllMessages.TabStop = true;
            this.rbMatchAllMessages.Text = "Match all &messages";
            this.rbMatchAllMessages.UseVisualStyleBackColor = true;
            this.rbMatchAllMessages.CheckedChanged += new System.EventHandler(this.rbMatchAllMessages_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(9, 258);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(134, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Perform these actions:";
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(450, 432);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 9;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.CausesValidation = false;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(551, 432);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 10;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // panelMatch
            // 
            this.panelMatch.AutoScroll = true;
            this.panelMatch.Location = new System.Drawing.Point(13, 95);
            this.panelMatch.Name = "panelMatch";
            this.panelMatch.Size = new System.Drawing.Size(720, 160);
            this.panelMatch.TabIndex = 11;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // panelAction
            // 
            this.panelAction.AutoScroll = true;
            this.panelAction.Location = new System.Drawing.Point(12, 274);
            this.panelAction.Name = "panelAction";
            this.panelAction.Size = new System.Drawing.Size(720, 152);
            this.panelAction.TabIndex = 12;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // FilterRules
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(736, 467);
            this.Controls.Add(this.panelAction);
            this.Controls.Add(this.panelMatch);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.rbMatchAllMessages);
            this.Controls.Add(this.rbMatchAny);
            this.Controls.Add(this.rbMatchAll);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFilterName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterRules";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter Rules";
            this.Load += new System.EventHandler(this.FilterRules_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFilterName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbMatchAll;
        private System.Windows.Forms.RadioButton rbMatchAny;
        private System.Windows.Forms.RadioButton rbMatchAllMessages;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Panel panelMatch;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Panel panelAction;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
