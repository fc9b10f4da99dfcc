/*
 * Event data that pairs an action ID with a count to add to that action's counter.
 */
using System;

namespace com.torratia.eftp.server {
    public class CounterArgs: EventArgs {
        public com.torratia.emaillibrary.ActionValues.ActionListEnum ActionID;
        public int Counter;
    }
}
