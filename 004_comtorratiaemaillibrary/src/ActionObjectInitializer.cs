namespace com.torratia.emaillibrary
{
    /// <summary>
    /// Builds the list of actions a filter can run. FilterMatch and ActionTotalCounter are
    /// counters, not actions, so they are not listed.
    /// </summary>
    public class ActionObjectInitializer
    {
        public ActionObjectList Items;

        public void Init()
        {
            Items = new ActionObjectList();
            Items.Add(new ActionObject(ActionValues.ActionListEnum.Print, "Print", MessageTarget()));
            Items.Add(new ActionObject(ActionValues.ActionListEnum.Save, "Save", MessageTarget()));
            Items.Add(new ActionObject(ActionValues.ActionListEnum.Forward, "Forward", new ActionOperatorList()));
            Items.Add(new ActionObject(ActionValues.ActionListEnum.Reply, "Reply", new ActionOperatorList()));
            Items.Add(new ActionObject(ActionValues.ActionListEnum.Delete, "Delete", new ActionOperatorList()));
            Items.Add(new ActionObject(ActionValues.ActionListEnum.StopFilterExecution, "Stop Filter Execution", new ActionOperatorList()));
            Items.Add(new ActionObject(ActionValues.ActionListEnum.MarkMessageAsUnRead, "Mark Message As Unread", new ActionOperatorList()));
            Items.Add(new ActionObject(ActionValues.ActionListEnum.FileTransfer, "File Transfer", new ActionOperatorList()));
        }

        /// <summary>
        /// The "whole message" target; the attachment content types are listed after it.
        /// </summary>
        private static ActionOperatorList MessageTarget()
        {
            ActionOperatorList operators = new ActionOperatorList();
            operators.Add(new ActionOperator(0, "Email Message"));
            return operators;
        }
    }
}
