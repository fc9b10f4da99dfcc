namespace com.torratia.eftp.server.controls
{
    partial class MatchRowItem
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.matchObject = new System.Windows.Forms.ComboBox();
            this.matchObjectOperator = new System.Windows.Forms.ComboBox();
            this.matchValue = new System.Windows.Forms.TextBox();
            this.cmdAdd = new System.Windows.Forms.Button();
            this.cmdRemove = new System.Windows.Forms.Button();
            this.errorProviderMatchObject = new System.Windows.Forms.ErrorProvider(this.components);
            this.cboMatchValue = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMatchObject)).BeginInit();
            this.SuspendLayout();
            // 
            // matchObject
            // 
            this.matchObject.CausesValidation = false;
            this.matchObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.matchObject.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.matchObject.FormattingEnabled = true;
            this.matchObject.Location = new System.Drawing.Point(3, 3);
            this.matchObject.Name = "matchObject";
            this.matchObject.Size = new System.Drawing.Size(207, 24);
            this.matchObject.TabIndex = 0;
            this.matchObject.SelectionChangeCommitted += new System.EventHandler(this.matchObject_SelectionChangeCommitted);
            this.matchObject.SelectedIndexChanged += new System.EventHandler(this.matchObject_SelectedIndexChanged);
            // 
            // matchObjectOperator
            // 
            this.matchObjectOperator.CausesValidation = false;
            this.matchObjectOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.matchObjectOperator.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.matchObjectOperator.FormattingEnabled = true;
            this.matchObjectOperator.Location = new System.Drawing.Point(216, 3);
            this.matchObjectOperator.Name = "matchObjectOperator";
            this.matchObjectOperator.Size = new System.Drawing.Size(196, 24);
            this.matchObjectOperator.TabIndex = 1;
            this.matchObjectOperator.SelectedIndexChanged += new System.EventHandler(this.matchObjectOperator_SelectedIndexChanged);
            // 
            // matchValue
            // 
            this.matchValue.CausesValidation = false;
            this.matchValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.matchValue.Location = new System.Drawing.Point(418, 4);
            this.matchValue.Name = "matchValue";
            this.matchValue.Size = new System.Drawing.Size(211, 23);
            this.matchValue.TabIndex = 2;
            this.matchValue.DoubleClick += new System.EventHandler(this.matchValue_DoubleClick);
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
            // cboMatchValue
            // 
            this.cboMatchValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMatchValue.FormattingEnabled = true;
            this.cboMatchValue.Location = new System.Drawing.Point(418, 5);
            this.cboMatchValue.Name = "cboMatchValue";
            this.cboMatchValue.Size = new System.Drawing.Size(211, 21);
            this.cboMatchValue.TabIndex = 5;
            this.cboMatchValue.Visible = false;
            this.cboMatchValue.SelectedIndexChanged += new System.EventHandler(this.cboMatchValue_SelectedIndexChanged);
            // 
            // MatchRowItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cboMatchValue);
            this.Controls.Add(this.cmdRemove);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.matchValue);
            this.Controls.Add(this.matchObjectOperator);
            this.Controls.Add(this.matchObject);
            this.Name = "MatchRowItem";
            this.Size = new System.Drawing.Size(705, 32);
            this.Load += new System.EventHandler(this.MatchRowItem_Load);
            this.Validated += new System.EventHandler(this.MatchRowItem_Validated);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.MatchRowItem_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMatchObject)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox matchObject;
        private System.Windows.Forms.ComboBox matchObjectOperator;
        private System.Windows.Forms.TextBox matchValue;
        private System.Windows.Forms.Button cmdAdd;
        private System.Windows.Forms.Button cmdRemove;
        private System.Windows.Forms.ErrorProvider errorProviderMatchObject;
        private System.Windows.Forms.ComboBox cboMatchValue;
    }
}
