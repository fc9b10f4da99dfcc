/*
 * Event data that carries one user-selected action item to action row event handlers.
 */
using System;


namespace com.torratia.eftp.server {
    public class ActionArgs: EventArgs {
        public com.torratia.emaillibrary.UserSelectedActionItem UserSelectedAction;
    }

}
