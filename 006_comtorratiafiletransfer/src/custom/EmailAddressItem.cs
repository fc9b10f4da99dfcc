using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.torratia.filetransfer.custom
{
    public partial class EmailAddressItem : UserControl
    {
        #region PrivateProperties

        private int id;
        private bool selected = false;
        #endregion

        #region Properties

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        #endregion

        #region ClassMethods

        /// <summary>
        /// Cause the emailAddress field to have an error if the user opts to use it.
        /// </summary>
        /// <param name="message"></param>
        public void SetError(string message)
        {
            // Clears any message shown against the delete button so the only error shown is on the
            // address box.
            errorProvider1.SetError(btnDeleteEmailAddress, "");
            errorProvider1.SetError(txtEmailAddress, message);
            // An empty message clears the error on the address box.
            errorProvider1.SetIconAlignment(txtEmailAddress, ErrorIconAlignment.BottomLeft);
        }

        /// <summary>
        /// Select/Unselect the item.
        /// </summary>
        /// <param name="select"> pass True to select it or False to Unselect it.</param>
        public void SelectItem(bool select)
        {
            // An empty address can never be selected; Selected is forced false and the colours and
            // enabled state are left as they were.
            if (!string.IsNullOrEmpty(EmailAddress))
            {
                if (select)
                    this.BackColor = SystemColors.Highlight;
                else
                    this.BackColor = SystemColors.Control;

                //unselect elsewhere
                Selected = select;
                // The text box is editable only while the item is selected.
                txtEmailAddress.Enabled = select;
            }
            else Selected = false;
        }
        #endregion

        #region Procedural methods

        //resize controls here.
        private void OnResize(object sender, int e)
        {
        }

        #endregion

        #region DelegateEventMethods

        /// <summary>
        /// Raised when the address text changes, when the item is entered (to select it), and when
        /// its delete button is pressed, so the host can edit its EmailAddress row.
        /// </summary>
        public event EventHandler EmailAddressChanged;
        public event EventHandler EmailAddressEntered;
        public event EventHandler EmailAddressDeleting;

        private void txtEmailAddress_TextChanged(object sender, EventArgs e)
        {
            if (EmailAddressChanged != null)
                EmailAddressChanged(this, e);
        }

        private void txtEmailAddress_Enter(object sender, EventArgs e)
        {
            if (EmailAddressEntered != null)
                EmailAddressEntered(this, e);
        }

        private void btnDeleteEmailAddress_Click(object sender, EventArgs e)
        {
            if (EmailAddressDeleting != null)
                EmailAddressDeleting(this, e);
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region ClassProperties

        public int EmailAddressID
        {
            get { return id; }
            set { id = value; }
        }

        public string EmailAddress
        {
            // The address is the text box contents, so edits by the user change it directly.
            get { return txtEmailAddress.Text; }
            set { txtEmailAddress.Text = value; }
        }

        #endregion

        #region CtorDtor

        /// <summary>
        /// The host argument is not stored or used here.
        /// </summary>
        public EmailAddressItem(object host, int emailAddressID)
        {
            InitializeComponent();
            EmailAddressID = emailAddressID;
        }

        #endregion
    }
}
