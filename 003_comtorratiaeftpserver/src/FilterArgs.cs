using System;


namespace com.torratia.eftp.server {
    public class FilterArgs: EventArgs {
        /// <summary>
        /// MatchRowItem's Remove event sets an item built from zeros and an empty string.
        /// </summary>
        public com.torratia.emaillibrary.UserSelectedFilterItem FilterOperationValue;
    }

}
