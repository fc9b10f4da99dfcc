/*
 * Event data with a single enabled flag, which starts out true.
 */
using System;

namespace com.torratia.eftp.server {
    public class EnableArgs: EventArgs {
        public bool Enabled = true;
    }
}
