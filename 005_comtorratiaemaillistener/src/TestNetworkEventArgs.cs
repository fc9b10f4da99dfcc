/*
 * Event data reporting only whether a network test passed.
 */
#region

using System;

#endregion

namespace com.torratia.emaillistener
{
    public class TestNetworkEventArgs : EventArgs
    {
        public bool Passed;

    }
}
