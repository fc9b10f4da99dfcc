/*
 * Numbers the filter actions and holds a process-wide list of action objects, which stays null
 * until Initialize fills it.
 */
using com.torratia.logginghandler;
using System;

namespace com.torratia.emaillibrary
{
    public class ActionValues
    {
        public enum ActionListEnum
        {
            Print = 0,
            Save,
            Forward,
            Reply,
            Delete,
            StopFilterExecution,
            /// <summary>
            /// The explicit 7 leaves 6 unused, so the following members become FilterMatch 8,
            /// ActionTotalCounter 9 and FileTransfer 10.
            /// </summary>
            MarkMessageAsUnRead = 7,
            FilterMatch,
            ActionTotalCounter,
            FileTransfer
        }

        public static ActionObjectList ActionObjects;

        public static void Initialize()
        {
            try
            {
                var actionObjectInit = new ActionObjectInitializer();
                actionObjectInit.Init();

                ActionObjects = actionObjectInit.Items;                
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(ex);
                throw;
            }
        }
    }
}
