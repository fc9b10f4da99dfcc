using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace com.torratia.common.controls.windows
{
    /// <summary>
    /// About window of a program: product, version, company and copyright read from the
    /// assembly it is given, and the licence key the program sets.
    /// </summary>
    public class AboutBox : Form
    {
        private Label lblProduct;
        private Label lblVersion;
        private Label lblCopyright;
        private Label lblCompany;
        private Label lblLicenseKeyCaption;
        private TextBox txtLicenseKey;
        private Button btnOK;

        public AboutBox(Assembly assembly)
        {
            InitializeComponent();
            AssemblyProductAttribute productAttribute = GetAttribute<AssemblyProductAttribute>(assembly);
            AssemblyCopyrightAttribute copyrightAttribute = GetAttribute<AssemblyCopyrightAttribute>(assembly);
            AssemblyCompanyAttribute companyAttribute = GetAttribute<AssemblyCompanyAttribute>(assembly);
            string product = productAttribute == null ? assembly.GetName().Name : productAttribute.Product;
            this.Text = "About " + product;
            this.lblProduct.Text = product;
            this.lblVersion.Text = "Version " + assembly.GetName().Version.ToString();
            this.lblCopyright.Text = copyrightAttribute == null ? "" : copyrightAttribute.Copyright;
            this.lblCompany.Text = companyAttribute == null ? "" : companyAttribute.Company;
        }

        /// <summary>
        /// The licence key shown in the window.
        /// </summary>
        public string LicenseKey
        {
            get { return this.txtLicenseKey.Text; }
            set { this.txtLicenseKey.Text = value; }
        }

        private static T GetAttribute<T>(Assembly assembly) where T : Attribute
        {
            object[] attributes = assembly.GetCustomAttributes(typeof(T), false);
            return attributes.Length == 0 ? null : (T)attributes[0];
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.lblVersion = new Label();
            this.lblCopyright = new Label();
            this.lblCompany = new Label();
            this.lblLicenseKeyCaption = new Label();
            this.txtLicenseKey = new TextBox();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblProduct.Font = new Font(this.Font, FontStyle.Bold);
            this.lblProduct.Location = new Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new Size(340, 17);
            this.lblVersion.Location = new Point(12, 36);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(340, 17);
            this.lblCopyright.Location = new Point(12, 60);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(340, 17);
            this.lblCompany.Location = new Point(12, 84);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new Size(340, 17);
            this.lblLicenseKeyCaption.Location = new Point(12, 110);
            this.lblLicenseKeyCaption.Name = "lblLicenseKeyCaption";
            this.lblLicenseKeyCaption.Size = new Size(80, 17);
            this.lblLicenseKeyCaption.Text = "Licence key:";
            this.txtLicenseKey.Location = new Point(95, 107);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.ReadOnly = true;
            this.txtLicenseKey.Size = new Size(257, 20);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(277, 140);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "&OK";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(364, 175);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.lblLicenseKeyCaption);
            this.Controls.Add(this.txtLicenseKey);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
