namespace com.torratia.eftp.server.controls {
    partial class ActionCounter {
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
            this.lblAction = new System.Windows.Forms.Label();
            this.lblActionCounter = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblAction
            // 
            this.lblAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAction.Location = new System.Drawing.Point(3, 2);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(150, 19);
            this.lblAction.TabIndex = 0;
            // 
            // lblActionCounter
            // 
            this.lblActionCounter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblActionCounter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActionCounter.Location = new System.Drawing.Point(150, -1);
            this.lblActionCounter.Name = "lblActionCounter";
            this.lblActionCounter.Size = new System.Drawing.Size(45, 23);
            this.lblActionCounter.TabIndex = 1;
            this.lblActionCounter.Text = "0";
            this.lblActionCounter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ActionCounter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.lblActionCounter);
            this.Controls.Add(this.lblAction);
            this.Name = "ActionCounter";
            this.Size = new System.Drawing.Size(195, 21);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.Label lblActionCounter;
    }
}
