using System;

namespace com.torratia.eftp.client
{
    /// <summary>
    /// Carries the new state of the diagnose mode from the window to the directory controls.
    /// </summary>
    public class DiagnoseEventArgs : EventArgs
    {
        public enum DiagnoseEventModeType
        {
            Activated,
            Deactivated
        }

        public DiagnoseEventModeType DiagnoseEventMode;

        public DiagnoseEventArgs(DiagnoseEventModeType diagnoseEventMode)
        {
            this.DiagnoseEventMode = diagnoseEventMode;
        }
    }
}
