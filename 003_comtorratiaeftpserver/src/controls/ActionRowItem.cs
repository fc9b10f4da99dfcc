/*
 * Edits one action of a filter rule in a row of combo boxes and text fields: the action itself, a
 * value (printer, folder or email address) and a target (operator, reply template or content
 * type). A host stores the selection through the public properties, and Load then fills the action
 * list and has FindItemsInControls put the stored choice back into the controls. Each change of
 * action runs SetupControls, which shows the inputs that action uses and tells the parent
 * FilterRules. The _initialLoading flag keeps selection events raised during load from overwriting
 * the stored fields. The plus and minus buttons only raise events for the host.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using com.torratia.common.controls;
using com.torratia.eftp.server.windows;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;
using ActionListEnum = com.torratia.emaillibrary.ActionValues.ActionListEnum;

namespace com.torratia.eftp.server.controls {
    public partial class ActionRowItem : UserControl {
        /// <summary>
        /// Stored action ID; -1 means none, which makes FindItemsInControls return false so Load
        /// falls back to the first action. It is held as object because it receives both ints and
        /// combo item values.
        /// </summary>
        private object _selectedActionObjectID = -1;
        /// <summary>
        /// Stored value used during load: a folder path for Save, an address for Forward, otherwise
        /// the display text of the actionValue item to select; after load it follows the
        /// actionValue pick.
        /// </summary>
        private object _selectedActionValue = "";
        /// <summary>
        /// Stored target; -1 skips restoring the target, otherwise it is matched case-insensitively
        /// against actionTarget item values.
        /// </summary>
        private object _selectedActionTarget = -1;
        /// <summary>
        /// While true, selection handlers do not overwrite the preset fields and FileTransfer skips
        /// its confirmation; Load clears it last.
        /// </summary>
        private bool _initialLoading = true;
        /// <summary>
        /// Set when a File Transfer pick was cancelled, so the commit that follows the pick leaves
        /// the lists alone; the next pick clears it.
        /// </summary>
        private bool _actionPickCancelled;
        /// <summary>
        /// Receives FilterActionItemChanged from every SetupControls call.
        /// </summary>
        private FilterRules _parent;

        /// <summary>
        /// Raised by the plus button; with no subscriber the click does nothing.
        /// </summary>
        public event AddActionEvent AddActionMatch;
        /// <summary>
        /// Raised by the minus button, with this row as the sender.
        /// </summary>
        public event RemoveActionEvent RemoveActionMatach;

        /// <summary>
        /// The FilterRules reference must not be null, because SetupControls calls it each time an
        /// action is set up, including during Load.
        /// </summary>
        public ActionRowItem(FilterRules filterRules) {
            InitializeComponent();
            _parent = filterRules;
        }

        /// <summary>
        /// Inverse of the button's Visible; WinForms reports Visible as false while the row itself
        /// is not shown, so reading this before display can return true.
        /// </summary>
        public bool HiddenAddButton {
            set {
                cmdAdd.Visible = !value;
            }
            get {
                return !cmdAdd.Visible;
            }
        }

        public bool HiddenRemoveButton {
            set {
                cmdRemove.Visible = !value;
            }
            get {
                return !cmdRemove.Visible;
            }
        }

        /// <summary>
        /// Only stores the ID; setting it after Load has run does not move the action combo.
        /// </summary>
        public object SelectedActionObjectID {
            get { return _selectedActionObjectID; }
            set { _selectedActionObjectID = value; }
        }

        /// <summary>
        /// The getter reads the live controls by stored action rather than the field the setter
        /// writes; that field is read only by FindItemsInControls during Load.
        /// </summary>
        public object SelectedActionValue {
            get {
                switch ((ActionListEnum)SelectedActionObjectID) {
                    case ActionListEnum.Save:
                        return (this.txtFilePath.Text);
                    case ActionListEnum.Delete:
                    case ActionListEnum.StopFilterExecution:
                    case ActionListEnum.MarkMessageAsUnRead:
                    case ActionListEnum.FileTransfer:
                        return "";
                    case ActionListEnum.Forward:
                        return txtEmailAddress.Text;
                    case ActionListEnum.Reply:
                        return "";
                    default:
                        // Print with no printer listed has nothing selected.
                        if (actionValue.SelectedItem == null) {
                            return "";
                        }
                        // Print and any action not listed above return the selected item's value,
                        // which for Print is a printer name.
                        return ((ComboBoxItem)actionValue.SelectedItem).ItemValue;
                }
            }
            set { _selectedActionValue = value; }
        }
        /// <summary>
        /// Returns the stored target, which actionTarget selections replace once loading is over;
        /// it is not read back from the combo.
        /// </summary>
        public object SelectedActionTargetID {
            get { return _selectedActionTarget; }
            set { _selectedActionTarget = value; }
        }

        /// <summary>
        /// Puts the stored action, value and target into the controls; returns false only when no
        /// action is stored, and true even if no item matched.
        /// </summary>
        private bool FindItemsInControls() {
            // find value that matches selected value
            if (int.Parse(_selectedActionObjectID.ToString()) == -1) {
                return false;
            }

            for (int i = 0; i < this.actionObject.Items.Count; i++) {
                ComboBoxItem item = (ComboBoxItem)this.actionObject.Items[i];
                // Compares enum names: a stored 2 is parsed to the ActionListEnum member with
                // value 2, and that name is compared with each item's value as text.
                if (item.ItemValue.ToString() == Enum.Parse(typeof(ActionListEnum), SelectedActionObjectID.ToString()).ToString()) {
                    // Setting SelectedIndex raises SelectedIndexChanged, which already runs
                    // SetupControls; because _initialLoading is true here, the preset fields are
                    // not overwritten.
                    this.actionObject.SelectedIndex = i;
                    break;
                }
            }
            // Called again so the inputs are set up even when no item matched or the index did not
            // change; it clears both text boxes, so the stored text is written only after it.
            SetupControls((ActionListEnum)_selectedActionObjectID);
            // Both lists read actionObject.SelectedIndex, so they load after the combo is
            // positioned; LoadActionValueControlData also empties txtFilePath, another reason the
            // stored path is written afterwards.
            LoadActionValueControlData();
            LoadActionTargetControlData();
            switch ((ActionListEnum)_selectedActionObjectID) {
                case ActionListEnum.Save:
                    this.txtFilePath.Text = _selectedActionValue.ToString();
                    break;
                case ActionListEnum.Forward:
                    this.txtEmailAddress.Text = _selectedActionValue.ToString();
                    break;
                default:
                    // The text "-1" means no stored value; otherwise the first item whose display
                    // text equals it is selected, and with no match the list load's default
                    // selection stays.
                    if (_selectedActionValue.ToString() != "-1") {
                        for (int i = 0; i < this.actionValue.Items.Count; i++) {
                            ComboBoxItem item = (ComboBoxItem)this.actionValue.Items[i];
                            if (item.ItemDisplay == _selectedActionValue.ToString()) {
                                this.actionValue.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    break;
            }

            // With no match, the selection made by LoadActionTargetControlData stays; because
            // _initialLoading is still true, this index change does not rewrite
            // _selectedActionTarget.
            if (_selectedActionTarget.ToString() != "-1") {
                for (int i = 0; i < this.actionTarget.Items.Count; i++) {
                    ComboBoxItem item = (ComboBoxItem)this.actionTarget.Items[i];
                    if (String.Compare(item.ItemValue.ToString(), _selectedActionTarget.ToString(), true) == 0) {
                        this.actionTarget.SelectedIndex = i;
                        break;
                    }
                }
            }



            return true;
        }

        /// <summary>
        /// Clears both text boxes on every call, so switching action discards a typed path or
        /// address. Only FileTransfer hides the Add button again.
        /// </summary>
        private void SetupControls(ActionListEnum action) {
            
            txtFilePath.Text = string.Empty;
            txtEmailAddress.Text = string.Empty;
          
            // Shown again on every call, so leaving FileTransfer brings the Add button back.
            this.HiddenAddButton = false;

            // An action not named in this switch keeps whatever visibility the previous action
            // set.
            switch (action) {
                case ActionListEnum.Print:
                    this.actionValue.Visible = true;
                    this.panelBrowse.Visible = false;
                    this.actionTarget.Visible = true;
                    this.txtEmailAddress.Visible = false;
                    
                    break;
                case ActionListEnum.Save:
                    this.actionValue.Visible = false;
                    this.panelBrowse.Visible = true;
                    this.actionTarget.Visible = true;
                    this.txtEmailAddress.Visible = false;
                    break;
                case ActionListEnum.Forward:
                    this.actionValue.Visible = false;
                    this.panelBrowse.Visible = false;
                    this.actionTarget.Visible = false;
                    this.txtEmailAddress.Visible = true;
                    break;
                case ActionListEnum.Reply:
                    this.actionValue.Visible = false;
                    this.panelBrowse.Visible = false;
                    this.actionTarget.Visible = true;
                    this.txtEmailAddress.Visible = false;
                    break;
                case ActionListEnum.Delete:
                case ActionListEnum.StopFilterExecution:
                case ActionListEnum.MarkMessageAsUnRead:
                    this.actionValue.Visible = false;
                    this.panelBrowse.Visible = false;
                    this.actionTarget.Visible = false;
                    this.txtEmailAddress.Visible = false;
                    break;
                case ActionListEnum.FileTransfer:
                    this.actionValue.Visible = false;
                    this.panelBrowse.Visible = false;
                    this.actionTarget.Visible = false;
                    this.txtEmailAddress.Visible = false;

                    this.HiddenAddButton = true;
                    break;
            }
            // The parent is told after the inputs change, for every action, including those the
            // switch does not name.
            _parent.FilterActionItemChanged(action);
        }
                
        /// <summary>
        /// Operators are listed first and per-action lists are appended after them. Only
        /// Reply reselects index 0 afterwards, so for Print or Save with no
        /// operators nothing is selected.
        /// </summary>
        private void LoadActionTargetControlData() {
            // With no action selected, the target list is left as it was.
            if (this.actionObject.SelectedIndex > -1) {
                this.actionTarget.Items.Clear();
                ComboBoxItem comboBoxItem = (ComboBoxItem)this.actionObject.Items[this.actionObject.SelectedIndex];
                ActionListEnum actionListEnum = (ActionListEnum)comboBoxItem.ItemValue;
                ActionObject action = ActionValues.ActionObjects.Find(actionListEnum);

                foreach (ActionOperator actionOperator in action.ActionOperators) {
                    this.actionTarget.Items.Add(new ComboBoxItem(actionOperator.Description, actionOperator.ID));
                }
                if (this.actionTarget.Items.Count > 0) {
                    this.actionTarget.SelectedIndex = 0;
                }

                switch (action.ID) {
                    case ActionListEnum.Reply:
                        foreach (string item in FilterValues.LoadedReplyTemplateList) {
                            this.actionTarget.Items.Add(new ComboBoxItem(item, item));
                        }
                        if (this.actionTarget.Items.Count > 0) {
                            this.actionTarget.SelectedIndex = 0;
                        }
                        break;
                    case ActionListEnum.Print:
                        foreach (string item in FilterValues.SupportedPrintAttachmentContentTypeList) {
                            this.actionTarget.Items.Add(new ComboBoxItem(item, item));
                        }
                        break;
                    case ActionListEnum.Save:
                        foreach (string item in FilterValues.SupportedAttachmentContentTypeList) {
                            this.actionTarget.Items.Add(new ComboBoxItem(item, item));
                        }
                        break;
                }
                
            }
        }

        private void LoadActionValueControlData() {
            
            // With no action selected, both the value list and the path are left as they were.
            if (this.actionObject.SelectedIndex > -1) {
                // Only Print fills actionValue, using printer names for both display and
                // value; for other actions the list stays empty.
                this.actionValue.Items.Clear();
                // Because the path is emptied here, any stored path must be written after this
                // runs, as FindItemsInControls does.
                this.txtFilePath.Text = "";
               
                ComboBoxItem comboBoxItem = (ComboBoxItem)this.actionObject.Items[this.actionObject.SelectedIndex];
                ActionListEnum actionListEnum = (ActionListEnum)comboBoxItem.ItemValue;
                ActionObject action = ActionValues.ActionObjects.Find(actionListEnum);

                switch (action.ID) {
                    case ActionListEnum.Print:
                        PrinterList printers = new PrinterList();
                        foreach (Printer item in printers) {
                            this.actionValue.Items.Add(new ComboBoxItem(item.Name, item.Name));
                        }
                        // The first printer is preselected; once loading is over, that selection
                        // also becomes _selectedActionValue through
                        // ActionValue_SelectedIndexChanged.
                        if (this.actionValue.Items.Count > 0) {
                            this.actionValue.SelectedIndex = 0;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns true only for an existing directory; an empty or missing path gives "Directory
        /// does not exist", and any exception becomes false with the exception's message.
        /// </summary>
        public bool IsDirectoryValid(string fullPath, out string errorMessage) {
            try {
                if (System.IO.Directory.Exists(fullPath)) {
                    errorMessage = "";
                    return true;
                }
                else {
                    errorMessage = "Directory does not exist";
                    return false;
                }
            }
            catch(Exception exc) {
                errorMessage = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Requires an action to be selected, since SelectedIndex -1 makes the Items lookup throw.
        /// Clears earlier error marks first. Only Forward and Save are checked; every
        /// other action passes.
        /// </summary>
        public bool ValidateData() {
            bool bValid = true;
            errorProviderMatchObject.Clear();

            ComboBoxItem comboBoxItem = (ComboBoxItem)this.actionObject.Items[this.actionObject.SelectedIndex];
            ActionListEnum actionListEnum = (ActionListEnum)comboBoxItem.ItemValue;
            ActionObject action = ActionValues.ActionObjects.Find(actionListEnum);

            switch (action.ID) {
                case ActionListEnum.Forward:
                    // Whether the address is valid is decided by ProcessEmail.IsValidEmailAddress;
                    // a failure marks the address box.
                    if (!ProcessEmail.IsValidEmailAddress(this.txtEmailAddress.Text)) {
                        errorProviderMatchObject.SetError(this.txtEmailAddress, "Invalid Email Address");
                        bValid = false;
                    }
                    break;
                case ActionListEnum.Save:
                    string errorMessage = "";
                    // Only existence is checked, through IsDirectoryValid, and the path box shows
                    // the fixed text "Invalid Path".
                    if (!IsDirectoryValid(this.txtFilePath.Text, out errorMessage)) {
                        errorProviderMatchObject.SetError(this.txtFilePath, "Invalid Path");
                        bValid = false;
                    }
                    break;
            }

            return bValid;
        }

        /// <summary>
        /// Fills the action combo in ActionValues.ActionObjects order, then restores the stored
        /// choice or falls back to the first action; if ActionObjects is null, the combo stays
        /// empty.
        /// </summary>
        private void ActionRowItem_Load(object sender, EventArgs e) {
            if (ActionValues.ActionObjects != null) {
                foreach (ActionObject action in ActionValues.ActionObjects) {
                    this.actionObject.Items.Add(new ComboBoxItem(action.Description, action.ID));
                }
                // When nothing is restored, setting index 0 raises SelectedIndexChanged, which
                // runs SetupControls; the lists are loaded here because setting SelectedIndex in
                // code does not raise SelectionChangeCommitted.
                if (!FindItemsInControls()) {
                    this.actionObject.SelectedIndex = 0;
                    _selectedActionObjectID = 0;
                    LoadActionValueControlData();
                    LoadActionTargetControlData();
                }
            }

            // Cleared last, so every selection event raised while loading, including those from
            // FindItemsInControls, leaves the stored fields alone.
            _initialLoading = false;
        }

        /// <summary>
        /// WinForms raises this only for user picks, not when code sets SelectedIndex; reloading
        /// the value list here also empties txtFilePath and preselects the first printer for Print.
        /// </summary>
        private void ActionObject_SelectionChangeCommitted(object sender, EventArgs e) {
            // The pick was a File Transfer the user cancelled: the lists stay as they were.
            if (_actionPickCancelled) {
                _actionPickCancelled = false;
                return;
            }
            LoadActionTargetControlData();
            LoadActionValueControlData();
        }

        /// <summary>
        /// Passes the button as the sender, with an ActionArgs whose UserSelectedAction is null.
        /// </summary>
        private void cmdAdd_Click(object sender, EventArgs e) {
            if (AddActionMatch != null) {
                AddActionMatch(sender, new ActionArgs());
            }
        }

        /// <summary>
        /// Sends the row itself as the sender, with an action item built from 0, 0 and an empty
        /// string.
        /// </summary>
        private void cmdRemove_Click(object sender, EventArgs e) {
            if (this.RemoveActionMatach != null) {
                ActionArgs actionArgs = new ActionArgs();
                actionArgs.UserSelectedAction = new UserSelectedActionItem(0, 0, "");
                this.RemoveActionMatach(this, actionArgs);
            }
        }

        private void ActionRowItem_Validating(object sender, CancelEventArgs e) {
           
        }

        private void ActionRowItem_Validated(object sender, EventArgs e) {
          
        }

        private void ActionObject_SelectedIndexChanged(object sender, EventArgs e) {
           ComboBoxItem actionItem = (ComboBoxItem)this.actionObject.SelectedItem;
           // Clearing the mark first keeps the mark from an earlier cancel from swallowing a later
           // commit.
           _actionPickCancelled = false;
           // The combo put back on the stored action leaves the row as it is.
           if (!_initialLoading && Convert.ToInt32(actionItem.ItemValue) == Convert.ToInt32(_selectedActionObjectID)) {
              // Never reached while loading, so during load every selection reaches SetupControls,
              // including a stored FileTransfer, which is not confirmed.
              return;
           }
           // File Transfer is confirmed before anything is stored or cleared; Cancel puts the combo
           // back on the stored action.
           if (!_initialLoading && (ActionListEnum)actionItem.ItemValue == ActionListEnum.FileTransfer
               && MessageBox.Show("The File Transfer action will clear other actions " +
                                  "\r Clicking 'OK' will remove other actions.",
                                  "File Transfer Action",
                                  MessageBoxButtons.OKCancel) == DialogResult.Cancel) {
              // Resetting the index raises this handler again; the nested call sees the stored
              // action, clears _actionPickCancelled and returns early, which is why the mark is
              // set only after this loop. Example: with Print stored, the user picks File Transfer
              // and presses Cancel, and the combo goes back to Print.
              for (int i = 0; i < this.actionObject.Items.Count; i++) {
                 if (Convert.ToInt32(((ComboBoxItem)this.actionObject.Items[i]).ItemValue) == Convert.ToInt32(_selectedActionObjectID)) {
                    this.actionObject.SelectedIndex = i;
                    break;
                 }
              }
              _actionPickCancelled = true;
              return;
           }
        
           // The stored ID follows the combo only after loading, so load-time events keep the
           // preset.
           if(this.actionObject.SelectedIndex > -1 && !_initialLoading){
              _selectedActionObjectID = actionItem.ItemValue;
           }
          
           SetupControls((ActionListEnum)actionItem.ItemValue);
        }

        private void ActionValue_SelectedIndexChanged(object sender, EventArgs e) {
            // After loading, the value of the picked item, which is a printer name for Print,
            // becomes the stored value.
            if (this.actionValue.SelectedIndex > -1 && !_initialLoading) {
                ComboBoxItem actionItem = (ComboBoxItem)this.actionValue.SelectedItem;
                _selectedActionValue = actionItem.ItemValue;
            }
        }

        private void actionTarget_SelectedIndexChanged(object sender, EventArgs e) {
            // After loading, the value of the picked item (an operator ID, template name or
            // content type) becomes the stored target.
            if (this.actionTarget.SelectedIndex > -1 && !_initialLoading) {
                ComboBoxItem actionItem = (ComboBoxItem)this.actionTarget.SelectedItem;
                _selectedActionTarget = actionItem.ItemValue;
            }
        }

        private void cmdFileBrowse_Click(object sender, EventArgs e) {
            // Show the FolderBrowserDialog.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "Select the folder to save attachment.";
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            folderBrowserDialog.ShowNewFolderButton = true;
            string errorMessage;
            // An existing path opens the dialog at that folder; an empty or missing path leaves
            // the dialog at its default start.
            if (txtFilePath.Text.Length > 0) {
                errorMessage = "";
                if (IsDirectoryValid(txtFilePath.Text, out errorMessage)) {
                    folderBrowserDialog.SelectedPath = txtFilePath.Text;
                }
            }

            DialogResult result = folderBrowserDialog.ShowDialog();
            // The path box changes only when the user confirms with OK.
            if (result == DialogResult.OK) {
                txtFilePath.Text = folderBrowserDialog.SelectedPath;
            }
        }
    }
}
