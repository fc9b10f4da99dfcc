namespace com.torratia.common.controls.controls
{
    partial class TestControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestControl));
            this.imageNetworkConnection = new System.Windows.Forms.PictureBox();
            this.imageEmailSettings = new System.Windows.Forms.PictureBox();
            this.imageSendEmail = new System.Windows.Forms.PictureBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelNetworkConnection = new System.Windows.Forms.Label();
            this.labelEmailSettings = new System.Windows.Forms.Label();
            this.labelSendEmail = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.displayMessageLabel = new System.Windows.Forms.Label();
            this.labelHint = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.imageNetworkConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageEmailSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSendEmail)).BeginInit();
            this.SuspendLayout();
            // 
            // imageNetworkConnection
            // 
            this.imageNetworkConnection.Location = new System.Drawing.Point(6, 30);
            this.imageNetworkConnection.Name = "imageNetworkConnection";
            this.imageNetworkConnection.Size = new System.Drawing.Size(16, 16);
            this.imageNetworkConnection.TabIndex = 0;
            this.imageNetworkConnection.TabStop = false;
            this.imageNetworkConnection.Visible = false;
            // 
            // imageEmailSettings
            // 
            this.imageEmailSettings.Location = new System.Drawing.Point(6, 55);
            this.imageEmailSettings.Name = "imageEmailSettings";
            this.imageEmailSettings.Size = new System.Drawing.Size(16, 16);
            this.imageEmailSettings.TabIndex = 1;
            this.imageEmailSettings.TabStop = false;
            this.imageEmailSettings.Visible = false;
            // 
            // imageSendEmail
            // 
            this.imageSendEmail.Location = new System.Drawing.Point(6, 80);
            this.imageSendEmail.Name = "imageSendEmail";
            this.imageSendEmail.Size = new System.Drawing.Size(16, 16);
            this.imageSendEmail.TabIndex = 2;
            this.imageSendEmail.TabStop = false;
            this.imageSendEmail.Visible = false;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(3, 6);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(86, 13);
            this.labelTitle.TabIndex = 3;
            this.labelTitle.Text = "Testing settings";
            // 
            // labelNetworkConnection
            // 
            this.labelNetworkConnection.AutoSize = true;
            this.labelNetworkConnection.Location = new System.Drawing.Point(28, 31);
            this.labelNetworkConnection.Name = "labelNetworkConnection";
            this.labelNetworkConnection.Size = new System.Drawing.Size(100, 13);
            this.labelNetworkConnection.TabIndex = 4;
            this.labelNetworkConnection.Text = "Network connection";
            this.labelNetworkConnection.Visible = false;
            // 
            // labelEmailSettings
            // 
            this.labelEmailSettings.AutoSize = true;
            this.labelEmailSettings.Location = new System.Drawing.Point(28, 56);
            this.labelEmailSettings.Name = "labelEmailSettings";
            this.labelEmailSettings.Size = new System.Drawing.Size(74, 13);
            this.labelEmailSettings.TabIndex = 5;
            this.labelEmailSettings.Text = "Email settings";
            this.labelEmailSettings.Visible = false;
            // 
            // labelSendEmail
            // 
            this.labelSendEmail.AutoSize = true;
            this.labelSendEmail.Location = new System.Drawing.Point(28, 81);
            this.labelSendEmail.Name = "labelSendEmail";
            this.labelSendEmail.Size = new System.Drawing.Size(120, 13);
            this.labelSendEmail.TabIndex = 6;
            this.labelSendEmail.Text = "Send and receive email";
            this.labelSendEmail.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // displayMessageLabel
            // 
            this.displayMessageLabel.AutoSize = true;
            this.displayMessageLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.displayMessageLabel.Location = new System.Drawing.Point(3, 106);
            this.displayMessageLabel.Name = "displayMessageLabel";
            this.displayMessageLabel.Size = new System.Drawing.Size(0, 13);
            this.displayMessageLabel.TabIndex = 7;
            this.displayMessageLabel.Visible = false;
            // 
            // labelHint
            // 
            this.labelHint.AutoSize = true;
            this.labelHint.Location = new System.Drawing.Point(3, 130);
            this.labelHint.Name = "labelHint";
            this.labelHint.Size = new System.Drawing.Size(73, 13);
            this.labelHint.TabIndex = 8;
            this.labelHint.Text = "Please wait...";
            // 
            // TestControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelHint);
            this.Controls.Add(this.displayMessageLabel);
            this.Controls.Add(this.labelSendEmail);
            this.Controls.Add(this.labelEmailSettings);
            this.Controls.Add(this.labelNetworkConnection);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.imageSendEmail);
            this.Controls.Add(this.imageEmailSettings);
            this.Controls.Add(this.imageNetworkConnection);
            this.MinimumSize = new System.Drawing.Size(250, 150);
            this.Name = "TestControl";
            this.Size = new System.Drawing.Size(300, 155);
            ((System.ComponentModel.ISupportInitialize)(this.imageNetworkConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageEmailSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSendEmail)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox imageNetworkConnection;
        private System.Windows.Forms.PictureBox imageEmailSettings;
        private System.Windows.Forms.PictureBox imageSendEmail;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelNetworkConnection;
        private System.Windows.Forms.Label labelEmailSettings;
        private System.Windows.Forms.Label labelSendEmail;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label displayMessageLabel;
        private System.Windows.Forms.Label labelHint;
    }
}
