/*
 * Event data that names the filter action type, an ActionListEnum value, that a notification
 * concerns.
 */
#region

using System;
using static com.torratia.emaillibrary.ActionValues;

#endregion

namespace com.torratia.emaillistener
{
    public class FilterActionNotificationArgs : EventArgs
    {
        public ActionListEnum ActionItemType;

        public FilterActionNotificationArgs(ActionListEnum actionItemType)
        {
            ActionItemType = actionItemType;
        }
    }
}
