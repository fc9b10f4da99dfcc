/*
 * Edits one mail filter rule held in Program.EmailData: a name, a match condition chosen with
 * three radio buttons, and two panels of match rows and action rows that are built and removed at
 * run time. On load, a FilterID other than -1 makes the form read that filter and its child rows
 * through the "Filters_FilterMatchChoices" and "Filters_ActionMatchChoices" relations; otherwise
 * it starts with one default row of each kind. Each row's add and remove events come back to
 * handlers here, which add a control or remove one and restack the rest. OK validates every row
 * and the name, rewrites the filter row, replaces all its child rows with rows built from the
 * panels, and then calls Program.SaveData.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using com.torratia.eftp.server.controls;
using com.torratia.emaillibrary;
using static com.torratia.emaillibrary.ActionValues;
using static com.torratia.emaillibrary.Persist;
using EmailPrinterApp;

#endregion

namespace com.torratia.eftp.server.windows
{
    public partial class FilterRules : Form
    {
        #region Events and Event Handlers

        /// <summary>
        /// Raised with Enabled set to true whenever Match all or Match any becomes checked.
        /// </summary>
        public event EnableDisableMatchRowItemEvent EnableDisableMatchRowItem;
        /// <summary>
        /// Listeners get a plain EventArgs, so the action that was picked is not passed along.
        /// </summary>
        public event FilterActionItemChangeEvent FilterActionItemChange;

        #endregion

        #region Properties

        #region Public Properties

        /// <summary>
        /// -1 means a new filter. Any other value must be the ID of an existing Filters row,
        /// because Load and OK use the row FindByID returns directly. Adding a filter overwrites
        /// this field with the new row's ID.
        /// </summary>
        public int FilterID = -1;
        /// <summary>
        /// Written into the filter row on every save, whether adding or editing.
        /// </summary>
        public int EmailAccountID = -1;

        #endregion

        /// <summary>
        /// Setting this checks a radio button, which runs that button's CheckedChanged handler.
        /// Match all messages empties the match panel; the other two add a default row if the panel
        /// is empty. If the button is already checked, no handler runs.
        /// </summary>
        private FilterMatchConditionType SelectedFilterMatchCondition
        {
            get
            {
                if (rbMatchAll.Checked)
                    return FilterMatchConditionType.MatchAll;
                if (rbMatchAllMessages.Checked)
                    return FilterMatchConditionType.MatchAllMessages;

                // When neither Match all nor Match all messages is checked, the result is
                // MatchAny. This includes the case where no button is checked at all.
                return FilterMatchConditionType.MatchAny;
            }
            set
            {
                switch (value)
                {
                    case FilterMatchConditionType.MatchAll:
                        rbMatchAll.Checked = true;
                        break;
                    case FilterMatchConditionType.MatchAllMessages:
                        rbMatchAllMessages.Checked = true;
                        break;
                    case FilterMatchConditionType.MatchAny:
                    // A stored integer with no named member, such as one cast in Load, lands here
                    // and selects Match any.
                    default:
                        rbMatchAny.Checked = true;
                        break;
                }
            }
        }

        public FilterRulesModeType FilterRulesMode;
        #endregion

        public FilterRules()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Picking FileTransfer replaces all conditions with the one the file-transfer requests
        /// match (subject equals Constants.FileTransferSubject) and keeps only the file-transfer
        /// actions. It forces MatchAll and disables the whole match section. Any other action
        /// re-enables it. The FilterActionItemChange event is raised in both cases.
        /// </summary>
        public void FilterActionItemChanged(ActionValues.ActionListEnum actionObject)
        {
            if (actionObject == ActionValues.ActionListEnum.FileTransfer)
            {
                // Clearing first and then adding one read-only row leaves exactly one disabled
                // Subject-equals row in the panel.
                ClearMatchRows();
                ClearActionRowsBesidesFileTransferAction();
                AddMatchRowItem((int)FilterListEnum.Subject, (int)ComparisonEnum.Equals, Constants.FileTransferSubject, true);
                // If Match all was not already checked, this runs rbMatchAll_CheckedChanged.
                // Because a row already exists, that handler only restacks the rows before it
                // raises EnableDisableMatchRowItem.
                rbMatchAll.Checked = true;
                rbMatchAll.Enabled = false;
                rbMatchAny.Enabled = false;
                rbMatchAllMessages.Enabled = false;
                panelMatch.Enabled = false;
            }
            else
            {
                rbMatchAll.Enabled = true;
                rbMatchAny.Enabled = true;
                rbMatchAllMessages.Enabled = true;
                panelMatch.Enabled = true;
                // This turns the rows back on after a FileTransfer choice, including the formerly
                // read-only subject row. With Match all messages the panel holds no rows, so there
                // is nothing to enable.
                if (!rbMatchAllMessages.Checked)
                {
                    foreach (MatchRowItem matchRowItem in panelMatch.Controls)
                    {
                        matchRowItem.Enabled = true;
                    }
                }
            }
            if (FilterActionItemChange != null)
                FilterActionItemChange(this, new EventArgs());
        }

        #region dynamic rows match rows

        /// <summary>
        /// Removes the row that raised the event, then restacks the remaining rows so no gap is
        /// left.
        /// </summary>
        private void actionRowItem_RemoveActionMatch(object source, ActionArgs args)
        {
            ActionRowItem ari = (ActionRowItem)source;
            panelAction.Controls.Remove(ari);
            ReArrangeActionItems();
        }

        private void actionRowItem_AddActionMatch(object source, ActionArgs args)
        {
            AddActionRowItem();
        }


        /// <summary>
        /// Same as the action version: remove the sender, then restack so the rows stay contiguous.
        /// </summary>
        private void matchRowItem_RemoveFilterMatch(object source, FilterArgs args)
        {
            MatchRowItem mr = (MatchRowItem)source;
            panelMatch.Controls.Remove(mr);
            ReArrangeMatchItems();
        }

        private void matchRowItem_AddFilterMatch(object source, EventArgs args)
        {
            AddMatchRowItem();
        }

        /// <summary>
        /// Rows are stacked from Top 0 in Controls order, each placed below the sum of the heights
        /// above it. For example, three rows of height 30 get tops 0, 30 and 60. When exactly one
        /// row remains, its remove button is hidden, so the panel cannot be emptied through the
        /// rows themselves. This method never shows the button again; AddMatchRowItem does that.
        /// </summary>
        private void ReArrangeMatchItems()
        {
            int position = 0;
            foreach (MatchRowItem matchRowItem in panelMatch.Controls)
            {
                matchRowItem.Top = position;
                position = position + matchRowItem.Height;
                if (panelMatch.Controls.Count == 1) matchRowItem.HiddenRemoveButton = true;
            }
        }

        /// <summary>
        /// Uses the same stacking and last-row rule as ReArrangeMatchItems, applied to the action
        /// panel.
        /// </summary>
        private void ReArrangeActionItems()
        {
            int position = 0;
            foreach (ActionRowItem actionRowItem in panelAction.Controls)
            {
                actionRowItem.Top = position;
                position = position + actionRowItem.Height;
                if (panelAction.Controls.Count == 1) actionRowItem.HiddenRemoveButton = true;
            }
        }

        private void AddMatchRowItem(int filterObjectID, int filterOperatorID, string filterValue, bool readOnly)
        {
            MatchRowItem mr = new MatchRowItem(this);
            mr.CausesValidation = true;
            mr.AddFilterMatch += matchRowItem_AddFilterMatch;
            mr.RemoveFilterMatch += matchRowItem_RemoveFilterMatch;
            mr.Visible = true;
            // The new row goes below the existing rows before it is added, assuming every row has
            // the same height. For example, two rows of height 25 put the new one at 50.
            mr.Top = panelMatch.Controls.Count * mr.Height;
            mr.SelectedMatchObjectID = filterObjectID;
            mr.SelectedMatchObjectOperatorID = filterOperatorID;
            mr.MatchValue = filterValue;
            // A read-only row is created disabled. The row is enabled again only by
            // FilterActionItemChanged with an action other than FileTransfer.
            mr.Enabled = !readOnly;
            mr.Subscribe(this);
            panelMatch.Controls.Add(mr);

            foreach (MatchRowItem matchRowItem in panelMatch.Controls)
            {
                // Every row's remove button is reset here, so adding a second row brings back the
                // first row's remove button.
                matchRowItem.HiddenRemoveButton = panelMatch.Controls.Count == 1;
                matchRowItem.HiddenAddButton = false;
            }
        }

        private void AddMatchRowItem(int filterObjectID, int filterOperatorID, string filterValue)
        {
            AddMatchRowItem(filterObjectID, filterOperatorID, filterValue, false);
        }

        /// <summary>
        /// A user-added match row starts as Subject Contains with an empty value.
        /// </summary>
        private void AddMatchRowItem()
        {
            AddMatchRowItem((int)FilterListEnum.Subject, (int)ComparisonEnum.Contains, "");
        }

        private void AddActionRowItem(int actionObjectID, object actionTargetID, string actionValue)
        {
            ActionRowItem ar = new ActionRowItem(this);
            ar.CausesValidation = true;
            ar.AddActionMatch += actionRowItem_AddActionMatch;
            ar.RemoveActionMatach += actionRowItem_RemoveActionMatch;
            ar.Visible = true;
            // Placement works as in AddMatchRowItem: the row count times the row height puts the
            // new row below the others.
            ar.Top = panelAction.Controls.Count * ar.Height;
            ar.SelectedActionObjectID = actionObjectID;
            ar.SelectedActionValue = actionValue;
            ar.SelectedActionTargetID = actionTargetID;
            panelAction.Controls.Add(ar);
            foreach (ActionRowItem actionRowItem in panelAction.Controls)
            {
                // The remove button is hidden only when this is the sole action row.
                actionRowItem.HiddenRemoveButton = panelAction.Controls.Count == 1;
                // Enum.Parse accepts any numeric string, including values with no named member.
                // When the row being added is a FileTransfer action, the add buttons are left
                // unchanged.
                if ((ActionValues.ActionListEnum)Enum.Parse(typeof(ActionValues.ActionListEnum), actionObjectID.ToString()) != ActionValues.ActionListEnum.FileTransfer)
                    actionRowItem.HiddenAddButton = false;
            }
        }

        private void AddActionRowItem()
        {
            // New action rows start with the Save action and an empty value.
            AddActionRowItem((int)ActionValues.ActionListEnum.Save, 0, "");
        }


        /// <summary>
        /// Only removes the controls. The callers then add a row, or, with Match all messages,
        /// deliberately leave the panel empty.
        /// </summary>
        private void ClearMatchRows()
        {
            panelMatch.Controls.Clear();
        }

        private void ClearActionRowsBesidesFileTransferAction()
        {
            // Rows are gathered first and removed afterwards. Removing them inside the index loop
            // would shift the later controls down and skip the row that follows each one removed.
            List<ActionRowItem> actionRowItems = new List<ActionRowItem>();
            for (int i = 0; i < panelAction.Controls.Count; i++)
            {
                var actionRow = (ActionRowItem)panelAction.Controls[i];
                if ((ActionValues.ActionListEnum)actionRow.SelectedActionObjectID != ActionValues.ActionListEnum.FileTransfer)
                {
                    actionRowItems.Add(actionRow);
                }
            }
            foreach (ActionRowItem actionRowItem in actionRowItems)
            {
                panelAction.Controls.Remove(actionRowItem);
            }
            // Restacks the FileTransfer rows that are left. If just one remains, its remove button
            // is hidden.
            ReArrangeActionItems();
        }

        /// <summary>
        /// Used when the user leaves Match all messages, which emptied the panel. It supplies a
        /// fresh default row instead of restoring the old ones.
        /// </summary>
        private void EnsureMatchRowItem()
        {
            if (panelMatch.Controls.Count == 0)
            {
                AddMatchRowItem();
            }
            ReArrangeMatchItems();
        }

        #endregion

        #region Validation

        #endregion

        #region Form

        private void FilterRules_Load(object sender, EventArgs e)
        {
            if (FilterID != -1)
            {
                FiltersRow filtersRow = Program.EmailData.Filters.FindByID(FilterID);
                txtFilterName.Text = filtersRow.FilterName;
                // Setting the condition can fire a CheckedChanged handler that adds a default
                // match row. The ClearMatchRows call right after removes it, so only the stored
                // rows are shown.
                SelectedFilterMatchCondition = (FilterMatchConditionType)filtersRow.FilterMatchCondition;
                ClearMatchRows();

                // A Match all messages filter keeps its match panel empty. Action rows are loaded
                // for every condition.
                if (SelectedFilterMatchCondition != FilterMatchConditionType.MatchAllMessages)
                {
                    System.Data.DataRow[] drMatchChoices = filtersRow.GetChildRows("Filters_FilterMatchChoices");
                    if (drMatchChoices.Length > 0)
                    {
                        foreach (System.Data.DataRow dr in drMatchChoices)
                        {
                            FilterMatchChoicesRow fmcr = (FilterMatchChoicesRow)dr;
                            // Rows appear in the order GetChildRows returns them. That order is
                            // also the order they are saved back in on OK.
                            AddMatchRowItem(fmcr.FilterObjectID, fmcr.FilterObjectOperatorID, fmcr.Value);
                        }
                    }
                    else
                    {
                        //there should always be a default match row
                        AddMatchRowItem();
                    }
                }

                System.Data.DataRow[] drActionChoices = filtersRow.GetChildRows("Filters_ActionMatchChoices");
                if (drActionChoices.Length > 0)
                {
                    foreach (System.Data.DataRow dr in drActionChoices)
                    {
                        ActionMatchChoicesRow amcr = (ActionMatchChoicesRow)dr;
                        // The stored target is passed through as an object; OK later saves it as
                        // its ToString text.
                        AddActionRowItem(amcr.FilterActionID, amcr.FilterActionTarget, amcr.FilterActionValue);
                    }
                }
                else
                {
                    //there should always be a default action row
                    AddActionRowItem();
                }

            }
            else
            {
                // The designer checks Match all before it attaches the handler, so no match row
                // exists yet. These calls add the first row of each kind.
                AddMatchRowItem();
                AddActionRowItem();
            }
        }

        private void rbMatchAll_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMatchAll.Checked)
            {
                // Coming from Match all messages, the panel is empty at this point and gets a
                // default row.
                EnsureMatchRowItem();

                if (EnableDisableMatchRowItem != null)
                {
                    EnableArgs eArgs = new EnableArgs();
                    eArgs.Enabled = true;
                    EnableDisableMatchRowItem(this, eArgs);
                }
            }
        }

        /// <summary>
        /// An empty name shows the error icon and a message box and sets Cancel. Setting Cancel
        /// keeps focus in the box, while the Cancel button skips validation so the form can still
        /// close. The check uses only Length, so a name made only of spaces passes.
        /// </summary>
        private void txtFilterName_Validating(object sender, CancelEventArgs e)
        {
            if (txtFilterName.Text.Length == 0)
            {
                const string filterNameError = @"Please enter a Filter Name";
                errorProvider1.SetError(txtFilterName, filterNameError);
                MessageBox.Show(filterNameError);
                e.Cancel = true;
            }
            else
                errorProvider1.SetError(txtFilterName, "");
        }

        #endregion

        private void cmdOK_Click(object sender, EventArgs e)
        {
            bool matchRowsValid = true;
            bool actionRowsValid = true;
            foreach (ActionRowItem actionRowItem in panelAction.Controls)
            {
                // ValidateData sits on the left of &&, so every row is validated and shows its own
                // error even after an earlier row has failed.
                actionRowsValid = actionRowItem.ValidateData() && actionRowsValid;
            }
            foreach (MatchRowItem matchRowItem in panelMatch.Controls)
            {
                matchRowsValid = matchRowItem.ValidateData() && matchRowsValid;
            }

            // Invalid rows, or a rule without a name, are not saved.
            if (!matchRowsValid || !actionRowsValid)
                return;
            CancelEventArgs nameCheck = new CancelEventArgs();
            // Pressing Enter clicks OK through AcceptButton without moving focus, so the name may
            // never have been validated. The handler is therefore called directly here.
            txtFilterName_Validating(txtFilterName, nameCheck);
            if (nameCheck.Cancel)
                return;

            FiltersRow filtersRow;
            bool add = false;
            if (FilterID != -1)
            {
                //edit
                filtersRow = Program.EmailData.Filters.FindByID(FilterID);
                // When editing, the old match and action rows are marked deleted and fresh rows
                // are added from the panels, so the stored children always mirror the panels.
                DataRow[] oldMatchChoices = filtersRow.GetChildRows("Filters_FilterMatchChoices");
                foreach (DataRow dataRow in oldMatchChoices)
                {
                    dataRow.Delete();
                }
                DataRow[] oldActionChoices = filtersRow.GetChildRows("Filters_ActionMatchChoices");
                foreach (DataRow dataRow in oldActionChoices)
                {
                    dataRow.Delete();
                }
            }
            else
            {
                //add
                add = true;
                filtersRow = Program.EmailData.Filters.NewFiltersRow();
                // FilterID takes the ID the new row has when it is created, before the row joins
                // the table. The child rows below are linked by this value.
                FilterID = filtersRow.ID;
            }

            filtersRow.BeginEdit();

            filtersRow.EmailAccountID = EmailAccountID;
            filtersRow.FilterName = txtFilterName.Text;
            filtersRow.FilterMatchCondition = (int)SelectedFilterMatchCondition;
            // A new rule starts enabled, after the rules already there.
            if (add)
            {
                filtersRow.Enabled = true;
                // Count is read before the new row is added. With three existing filters, for
                // example, the new one gets SortOrder 3.
                filtersRow.SortOrder = Program.EmailData.Filters.Count;
            }

            filtersRow.EndEdit();

            if (add) Program.EmailData.Filters.Rows.Add(filtersRow);

            // The Match all messages condition saves no match rows, which matches the empty panel.
            if (SelectedFilterMatchCondition != FilterMatchConditionType.MatchAllMessages)
            {
                foreach (MatchRowItem matchRowItem in panelMatch.Controls)
                {
                    // The selected IDs go through ToString and int.Parse, so they must be integers
                    // or strings holding integers.
                    int matchObjectID = int.Parse(matchRowItem.SelectedMatchObjectID.ToString());
                    int matchOperatorID = int.Parse(matchRowItem.SelectedMatchObjectOperatorID.ToString());
                    string matchValue = matchRowItem.MatchValue.ToString();

                    FilterMatchChoicesRow filterMatchChoices = Program.EmailData.FilterMatchChoices.NewFilterMatchChoicesRow();
                    filterMatchChoices.BeginEdit();
                    filterMatchChoices.FilterID = FilterID;
                    filterMatchChoices.FilterObjectID = matchObjectID;
                    filterMatchChoices.FilterObjectOperatorID = matchOperatorID;
                    filterMatchChoices.Value = matchValue;
                    filterMatchChoices.EndEdit();

                    Program.EmailData.FilterMatchChoices.Rows.Add(filterMatchChoices);
                }
            }

            foreach (ActionRowItem actionRowItem in panelAction.Controls)
            {
                string actionObjectID = actionRowItem.SelectedActionObjectID.ToString();
                string actionValue = actionRowItem.SelectedActionValue.ToString();
                string actionTargetID = actionRowItem.SelectedActionTargetID.ToString();

                ActionMatchChoicesRow actionMatchChoices = Program.EmailData.ActionMatchChoices.NewActionMatchChoicesRow();
                actionMatchChoices.BeginEdit();
                actionMatchChoices.FilterID = FilterID;
                // Enum.Parse accepts either a member name or a numeric string. Casting the result
                // gives the member's integer value, so either form is stored as a number.
                actionMatchChoices.FilterActionID = (int)Enum.Parse(typeof(ActionValues.ActionListEnum), actionObjectID);
                actionMatchChoices.FilterActionTarget = actionTargetID;
                actionMatchChoices.FilterActionValue = actionValue;

                actionMatchChoices.EndEdit();

                Program.EmailData.ActionMatchChoices.Rows.Add(actionMatchChoices);
            }
            // Data is saved only after the filter and all its child rows are in the tables. The
            // form then closes with OK.
            Program.SaveData();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closing discards any edits. The data tables change only in cmdOK_Click, so nothing needs
        /// to be undone here.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The removed rows are not kept. Switching back to Match all or Match any starts again
        /// from one default row.
        /// </summary>
        private void rbMatchAllMessages_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMatchAllMessages.Checked)
            {
                panelMatch.Controls.Clear();
            }
        }

        /// <summary>
        /// Mirrors rbMatchAll_CheckedChanged, so both conditions require at least one match row and
        /// raise the same enable event.
        /// </summary>
        private void rbMatchAny_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMatchAny.Checked)
            {
                EnsureMatchRowItem();

                if (EnableDisableMatchRowItem != null)
                {
                    EnableArgs eArgs = new EnableArgs();
                    eArgs.Enabled = true;
                    EnableDisableMatchRowItem(this, eArgs);
                }
            }
        }
    }
}
