/*
 * Stores one condition row of a filter: which filter object to test, which operator to apply, and
 * the text value to compare against.
 */
using System;
using com.torratia.logginghandler;

namespace com.torratia.emaillibrary
{
    public class UserSelectedFilterItem
    {
        public int FilterObjectID;
        public int FilterObjectOperatorID;
        public string Value;

        /// <summary>
        /// Starts false and changes only through the MatchFound setter.
        /// </summary>
        private Boolean _matchFound;
        public bool MatchFound
        {
            get
            {
                return _matchFound;
            }
            set { _matchFound = value; }
        }

        public UserSelectedFilterItem(int filterObjectID, int filterObjectOperatorID, string value)
        {
            try
            {
                FilterObjectID = filterObjectID;
                FilterObjectOperatorID = filterObjectOperatorID;
                Value = value;
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(ex);
                throw;
            }
        }
    }
}
