/*
 * A user control holding one filter condition row: a match object drop-down, an operator
 * drop-down, and a value entered either in a text box or picked from a second drop-down. Callers
 * set the stored object ID, operator ID and value before the control loads. The Load handler then
 * fills the object list from FilterValues.FilterObjects, and FindItemsInControls selects the
 * stored entries and loads the operators and values for the chosen object. After loading, the
 * SelectedIndexChanged handlers copy each user choice back into the stored fields. ValidateData
 * checks the value against the chosen object type, and the add and remove buttons raise events for
 * the owning form to act on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using com.torratia.common.controls;
using com.torratia.emaillibrary;
using com.torratia.emaillistener;

namespace com.torratia.eftp.server.controls
{
    public partial class MatchRowItem : UserControl
    {
        /// <summary>
        /// Raised by the + button with the button itself as sender; the owner decides what row to
        /// add.
        /// </summary>
        public event AddFilterMatchEvent AddFilterMatch;
        public event RemoveFilterMatchEvent RemoveFilterMatch;

        /// <summary>
        /// Boxed IDs are compared by their string form. The default 0 makes FindItemsInControls
        /// look for an item whose value prints as "0", and -1 tells it to skip selection entirely.
        /// The value must parse as Int32, or Load throws a FormatException.
        /// </summary>
        Object _selectedMatchObjectID = 0;
        /// <summary>
        /// Same -1 convention for the operator: -1 leaves the operator on the first entry that
        /// LoadObjectOperatorControlData picks.
        /// </summary>
        Object _selectedMatchObjectOperatorID = 0;
        /// <summary>
        /// Value chosen in the drop-down input; MatchValue returns it only while the text box is
        /// hidden.
        /// </summary>
        Object _selectedMatchValue;
        /// <summary>
        /// True until Load ends; while it is set, the SelectedIndexChanged handlers ignore
        /// programmatic selections. Without it, the SelectedIndex = 0 in
        /// LoadObjectOperatorControlData would replace the stored operator ID before
        /// FindItemsInControls searches for it.
        /// </summary>
        Boolean _initialLoading = true;
        ToolTip toolTipButton = new ToolTip();
        /// <summary>
        /// Tracks only what was set through the Enabled property; enable or disable requests from
        /// the parent form do not change it.
        /// </summary>
        private Boolean _enabled = true;
        private com.torratia.eftp.server.windows.FilterRules _parent;



        public MatchRowItem(com.torratia.eftp.server.windows.FilterRules filterRules)
        {
            InitializeComponent();
            _parent = filterRules;
        }

        #region Props/Events/Delegates

        /// <summary>
        /// Subscribe to events raised from other forms
        /// </summary>
        /// <param name="sender">Who's doing the raising</param>
        public void Subscribe(Object sender)
        {
            // Throws InvalidCastException when sender is not a FilterRules. Each call attaches one
            // more handler to the parent's event.
            com.torratia.eftp.server.windows.FilterRules parentForm = (com.torratia.eftp.server.windows.FilterRules)sender;
            parentForm.EnableDisableMatchRowItem += new EnableDisableMatchRowItemEvent(parentForm_EnableDisableMatchRowItem);
        }

        /// <summary>
        /// Enable or disable the controls in this control
        /// </summary>
        public Boolean Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // Stores the flag and applies it to every child input and both buttons.
                _enabled = value;
                EnableControls(value);
            }
        }

        /// <summary>
        /// Hide or show the add button
        /// </summary>
        public Boolean HiddenAddButton
        {
            get
            {
                // Control.Visible reads false while any parent is hidden, so this reports true
                // before the control is shown, even if the button was never hidden.
                return !(this.cmdAdd.Visible);
            }
            set
            {
                cmdAdd.Visible = !value;
            }
        }

        /// <summary>
        /// Hide or show the remove button
        /// </summary>
        public Boolean HiddenRemoveButton
        {
            get
            {
                return !(this.cmdRemove.Visible);
            }
            set
            {
                cmdRemove.Visible = !value;
            }
        }

        /// <summary>
        /// SelectedMatchObject
        /// </summary>
        public Object SelectedMatchObjectID
        {
            get
            {
                return _selectedMatchObjectID;
            }
            set
            {
                // Only stores the ID; it reaches the drop-down when Load calls
                // FindItemsInControls, so it must be set before the control is first shown.
                _selectedMatchObjectID = value;
            }
        }

        /// <summary>
        /// SelectedMatchObjectOperator
        /// </summary>
        public Object SelectedMatchObjectOperatorID
        {
            get
            {
                return _selectedMatchObjectOperatorID;
            }
            set
            {
                _selectedMatchObjectOperatorID = value;
            }
        }

        /// <summary>
        /// Selected MatchValue
        /// </summary>
        public Object MatchValue
        {
            get
            {
                // The text box is visible for dates and free-text objects. The drop-down is used
                // for Priority, Status and content-type values, and its choice is tracked in
                // _selectedMatchValue.
                if (this.matchValue.Visible)
                {
                    return this.matchValue.Text;
                }
                else
                {
                   return _selectedMatchValue; 
                }
            }

            set
            {
                // Stores the value only; neither input changes until FindItemsInControls runs.
                _selectedMatchValue = value;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Enable or disable controls
        /// </summary>
        private void EnableControls(Boolean enabled)
        {
            matchObject.Enabled = enabled;
            matchObjectOperator.Enabled = enabled;
            matchValue.Enabled = enabled;
            cboMatchValue.Enabled = enabled;
            cmdAdd.Enabled = enabled;
            cmdRemove.Enabled = enabled;
        }

        /// <summary>
        /// Try and select the items specified in member variables
        /// </summary>
        /// <returns>Success</returns>
        private Boolean FindItemsInControls()
        {
            //No matching object was set, so just exit
            if (Int32.Parse(_selectedMatchObjectID.ToString()) == -1)
            {
                // Returning false makes Load fall back to the first object in the list.
                return false;
            }

            //Select the item in the combo box that matches the filter object
            for (int i = 0; i < matchObject.Items.Count; i++)
            {
                // Item values are compared as case-insensitive strings, so a stored ID set as the
                // string "3" matches an item whose value is the integer 3. If nothing matches,
                // SelectedIndex stays -1, both loaders do nothing, and the method still returns
                // true.
                ComboBoxItem item = (ComboBoxItem)matchObject.Items[i];
                if (String.Compare(item.ItemValue.ToString(), SelectedMatchObjectID.ToString(), true) == 0)
                {
                    matchObject.SelectedIndex = i;
                    break;
                }
            }

            // Operators are loaded before the saved operator is searched, because the search walks
            // this freshly filled list. Both loaders also reset the value inputs and preselect
            // their first entries.
            LoadObjectOperatorControlData();
            LoadObjectValueControlData();

            if (Int32.Parse(_selectedMatchObjectOperatorID.ToString()) != -1)
            {
               
                //Select the item in the combo box that matches the operator object
                for (int i = 0; i < matchObjectOperator.Items.Count; i++)
                {
                    ComboBoxItem item = (ComboBoxItem)matchObjectOperator.Items[i];
                    if (String.Compare(item.ItemValue.ToString(), SelectedMatchObjectOperatorID.ToString(), true) == 0)
                    {
                        matchObjectOperator.SelectedIndex = i;
                        break;
                    }
                }
            }

           

            // This is read after LoadObjectValueControlData has set visibility. When the text box
            // is visible, the getter returns its text, which is not null, so the stored value is
            // copied in; Convert.ToString turns a null into an empty string.
            if (MatchValue != null)
            {

                if (this.matchValue.Visible)
                {
                    matchValue.Text = Convert.ToString(_selectedMatchValue);
                }
                else
                {
                    // On the drop-down path the loader has already preselected the first entry.
                    // This moves the selection to the entry whose value matches, ignoring case,
                    // and keeps the first entry if none does.
                    Int32 itemIndex = 0;

                    foreach (ComboBoxItem item in cboMatchValue.Items)
                    {
                        if (string.Compare(item.ItemValue.ToString(), MatchValue.ToString(), true) == 0)
                        {
                            cboMatchValue.SelectedIndex = itemIndex;
                            break;
                        }

                        itemIndex++;
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// Get matchobject values
        /// </summary>
        private void LoadObjectValueControlData()
        {
            // With no object selected this does nothing, and the previous inputs stay as they
            // were.
            if (matchObject.SelectedIndex > -1)
            {
                // Clears both inputs so values from a previous object type do not carry over.
                matchValue.Text = "";
                cboMatchValue.Items.Clear();

                ComboBoxItem selectedItem = (ComboBoxItem)matchObject.Items[matchObject.SelectedIndex];

                Int32 id = System.Convert.ToInt32(selectedItem.ItemValue);

                FilterObject matchObjectFilter = FilterValues.FilterObjects.Find(id);

                // Chooses which input shows. ReceiveDate keeps the text box with a calendar hint;
                // content type, Priority and Status switch to the drop-down; every other type uses
                // the text box.
                switch ((FilterListEnum)matchObjectFilter.ID)
                {
                    case FilterListEnum.ReceiveDate:

                        matchValue.Visible = true;
                        cboMatchValue.Visible = false;

                        // The hint matches matchValue_DoubleClick, which opens the date picker
                        // only for ReceiveDate.
                        toolTipButton.SetToolTip(this.matchValue, "Double-Click for Calendar.");
                        toolTipButton.AutomaticDelay = 1000;
                        toolTipButton.Active = true;

                        break;

                    case FilterListEnum.PrintAttachmentContentType:

                        matchValue.Visible = false;
                        cboMatchValue.Visible = true;


                        foreach (String value in FilterValues.SupportedPrintAttachmentContentTypeList)
                        {
                            cboMatchValue.Items.Add(new ComboBoxItem(value, value));
                        }
                      

                        if (cboMatchValue.Items.Count > 0)
                        {
                            // Selecting in code raises SelectedIndexChanged; once loading is over,
                            // this stores the first value into MatchValue.
                            cboMatchValue.SelectedIndex = 0;
                        }
                        break;

                    case FilterListEnum.Priority:

                        matchValue.Visible = false;
                        cboMatchValue.Visible = true;

                        foreach (KeyValuePair<string, int> pair in FilterValues.PriorityTypes)
                        {
                            // Shows the name and keeps the number as a string, so for Priority and
                            // Status, MatchValue holds text such as "2" rather than an int.
                            cboMatchValue.Items.Add(new ComboBoxItem(pair.Key, pair.Value.ToString()));
                        }

                        if (cboMatchValue.Items.Count > 0)
                        {
                            cboMatchValue.SelectedIndex = 0;
                        }
                        break;
                    case FilterListEnum.Status:

                        matchValue.Visible = false;
                        cboMatchValue.Visible = true;

                        foreach (KeyValuePair<string, int> pair in FilterValues.StatusTypes)
                        {
                            cboMatchValue.Items.Add(new ComboBoxItem(pair.Key, pair.Value.ToString()));
                        }
                        
                        if (cboMatchValue.Items.Count > 0)
                        {
                            cboMatchValue.SelectedIndex = 0;
                        }
                        break;
                    default:

                        matchValue.Visible = true;
                        cboMatchValue.Visible = false;

                        break;
                }
            }

        }

        /// <summary>
        /// Get matchobject operators
        /// </summary>
        private void LoadObjectOperatorControlData()
        {
            if (matchObject.SelectedIndex > -1)
            {
                // Rebuilt from the selected object's operator list every time the object changes,
                // ending with the first operator selected.
                matchObjectOperator.Items.Clear();

                ComboBoxItem selectedItem = (ComboBoxItem)matchObject.Items[matchObject.SelectedIndex];

                Int32 id = System.Convert.ToInt32(selectedItem.ItemValue);

                FilterObject matchObjectFilter = FilterValues.FilterObjects.Find(id);

                foreach (FilterObjectOperator filterObjOperator in matchObjectFilter.FilterObjectOperators)
                {
                    matchObjectOperator.Items.Add(new ComboBoxItem(filterObjOperator.Description, filterObjOperator.ID));
                }

                if (matchObjectOperator.Items.Count > 0)
                {
                    matchObjectOperator.SelectedIndex = 0;
                }

            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Validates all data in control
        /// </summary>
        public Boolean ValidateData()
        {
            // Returns false and shows an error icon next to the text box when the value does not
            // fit the selected object type. Content type, Priority and Status match no case below
            // and pass unchecked.
            Boolean isValid = true;

            errorProviderMatchObject.Clear();

            // Needs a selection in both drop-downs; a SelectedIndex of -1 makes the item lookup
            // throw.
            ComboBoxItem selectedItem = (ComboBoxItem)matchObjectOperator.Items[matchObjectOperator.SelectedIndex];

            ComparisonEnum comparisonSelection = (ComparisonEnum)selectedItem.ItemValue;

            ComboBoxItem selectedMatchObject = (ComboBoxItem)matchObject.Items[matchObject.SelectedIndex];

            Int32 id = System.Convert.ToInt32(selectedMatchObject.ItemValue);

            FilterObject matchObjectFilter = FilterValues.FilterObjects.Find(id);

            Int32 ageInDays;
            DateTime receiveDate;

            FilterListEnum matchObjectType = (FilterListEnum)matchObjectFilter.ID;

            switch (matchObjectType)
            {
                case FilterListEnum.Recipient:
                case FilterListEnum.Sender:
                case FilterListEnum.Header:

                    // With Equals, the text must pass ProcessEmail.IsValidEmailAddress; any other
                    // operator only needs non-empty text.
                    if (comparisonSelection == ComparisonEnum.Equals)
                    {
                        if (!ProcessEmail.IsValidEmailAddress(matchValue.Text))
                        {
                            errorProviderMatchObject.SetError(matchValue, "Email address is not valid");
                            isValid = false;
                        }
                    }
                    else
                    {
                        if (matchValue.Text.Length == 0)
                        {
                            errorProviderMatchObject.SetError(matchValue, "Field may not be empty");
                            isValid = false;
                        }
                    }



                    break;

                case FilterListEnum.AgeInDays:

                    // TryParse accepts surrounding spaces and a sign, so " +7 " is rewritten as
                    // "7". On failure ageInDays is 0, so the box is rewritten to "0" while the
                    // error stays shown.
                    if (!Int32.TryParse(matchValue.Text, out ageInDays))
                    {
                        errorProviderMatchObject.SetError(matchValue, "Age in days value is invalid");
                        isValid = false;
                    }

                    matchValue.Text = ageInDays.ToString();
                    break;

                case FilterListEnum.ReceiveDate:

                    // On failure the current date is substituted and written back, alongside the
                    // error. On success the text is normalised to the current culture's short date
                    // pattern.
                    if (!DateTime.TryParse(matchValue.Text, out receiveDate))
                    {
                        errorProviderMatchObject.SetError(matchValue, "Date is invalid");
                        receiveDate = DateTime.Now;
                        isValid = false;
                    }

                    matchValue.Text = receiveDate.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);

                    break;

                case FilterListEnum.Subject:
                case FilterListEnum.Body:

                    if (matchValue.Text.Length == 0)
                    {
                        errorProviderMatchObject.SetError(matchValue, "Field may not be empty");
                        isValid = false;
                    }

                    break;


            }
            return isValid;
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Event handler for the parent form's request to enable/disable controls
        /// </summary>
        private void parentForm_EnableDisableMatchRowItem(object source, EnableArgs args)
        {
            // Unlike the Enabled setter, this leaves _enabled as it was, so the Enabled getter
            // keeps reporting the last value set through the property.
            Boolean isEnabled = args.Enabled;
            EnableControls(isEnabled);
        }

        #endregion

        #region Control Events

        #region Load
        private void MatchRowItem_Load(object sender, EventArgs e)
        {
            // A null list leaves every drop-down empty, but initial loading still ends below.
            if (FilterValues.FilterObjects != null)
            {
                foreach (FilterObject filterObj in FilterValues.FilterObjects)
                {
                    matchObject.Items.Add(new ComboBoxItem(filterObj.Description, filterObj.ID));
                }

                //If the selected items were set, locate these items
                if (!FindItemsInControls())
                {
                    //Else, select the first items in the combo boxes
                    matchObject.SelectedIndex = 0;
                    // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
                    // the operator and value lists are loaded here directly.
                    LoadObjectOperatorControlData();
                    LoadObjectValueControlData();
                }
            }

            // From here on, the SelectedIndexChanged handlers record the user's choices.
            _initialLoading = false;
        }
        #endregion

        
        #region Selection Change Events

        /// <summary>
        /// Reload operators and values for the newly selected match object
        /// </summary>
        private void matchObject_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Hides the calendar hint; LoadObjectValueControlData turns it back on if the new
            // object is ReceiveDate. This event fires only for selections made by the user, not
            // for the ones made in code during Load.
            toolTipButton.Active = false;
            LoadObjectOperatorControlData();
            LoadObjectValueControlData();
        }

        #endregion

        #region Add/Remove Clicks

        /// <summary>
        /// Raise the event to add new MatchRowItem
        /// </summary>
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            if (AddFilterMatch != null)
            {
                // Forwards the button as sender along with the original click arguments.
                AddFilterMatch(sender, e);
            }
            
        }

        /// <summary>
        /// Raise the event to remove this MatchRowItem
        /// </summary>
        private void cmdRemove_Click(object sender, EventArgs e)
        {
            if (RemoveFilterMatch != null)
            {
               FilterArgs filterArgs = new FilterArgs();

               filterArgs.FilterOperationValue = new com.torratia.emaillibrary.UserSelectedFilterItem(0, 0, "");

               // Passes this row, not the button, as sender, so the owner can tell which row to
               // remove.
               RemoveFilterMatch(this, filterArgs);
            }
        }

        #endregion

        #region Validating/Validated

        private void MatchRowItem_Validating(object sender, CancelEventArgs e)
        {
           
        }

        private void MatchRowItem_Validated(object sender, EventArgs e)
        {

        }
        #endregion

        #region Selection Changed

        /// <summary>
        /// Remember the selected item
        /// </summary>
        private void matchObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (matchObject.SelectedIndex > -1 && !_initialLoading)
            {
                ComboBoxItem selectedItem = (ComboBoxItem)matchObject.SelectedItem;
                // ItemValue holds the FilterObject ID, so the stored ID follows the user's choice
                // and is what SelectedMatchObjectID reads back.
                _selectedMatchObjectID = selectedItem.ItemValue;
            }
        }

        private void matchObjectOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (matchObjectOperator.SelectedIndex > -1 && !_initialLoading)
            {
                ComboBoxItem selectedItem = (ComboBoxItem)matchObjectOperator.SelectedItem;
                // Keeps SelectedMatchObjectOperatorID in step with the user's operator choice once
                // loading has ended.
                _selectedMatchObjectOperatorID = selectedItem.ItemValue;
            }
        }

        private void cboMatchValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboMatchValue.SelectedIndex > -1 && !_initialLoading)
            {
                ComboBoxItem selectedItem = (ComboBoxItem)cboMatchValue.SelectedItem;
                
                // Goes through MatchValue into _selectedMatchValue, which the getter returns while
                // the text box is hidden.
                MatchValue = selectedItem.ItemValue;
            }

        }

        #endregion

        #region Match Value

        private void matchValue_DoubleClick(object sender, EventArgs e)
        {
            ComboBoxItem selectedFilterItem = (ComboBoxItem)matchObject.Items[matchObject.SelectedIndex];

            Int32 id = System.Convert.ToInt32(selectedFilterItem.ItemValue);

            FilterObject matchObjectFilter = FilterValues.FilterObjects.Find(id);

            // Only ReceiveDate opens the picker; double-clicks on other object types do nothing.
            switch ((FilterListEnum)matchObjectFilter.ID)
            {
               case FilterListEnum.ReceiveDate:

                    DatePicker calendar = new DatePicker();

                    DateTime parsedDate;
                    // Prefills the picker with the current text when it parses as a date;
                    // otherwise the picker keeps its own starting date.
                    if (matchValue.Text.Length > 0 && DateTime.TryParse(matchValue.Text, out parsedDate))
                    {
                        calendar.SelectedDate = parsedDate;
                    }
                    
                    if (calendar.ShowDialog(this) == DialogResult.OK)
                    {
                        // Written in the current culture's short date pattern, the same form
                        // ValidateData produces; cancelling leaves the text unchanged.
                        matchValue.Text = calendar.SelectedDate.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
                    }

                    break;

            }
        }


        #endregion
        #endregion


    }
}
