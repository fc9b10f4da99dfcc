/*
 * Shows one action's name and a running count, kept as thousands-formatted text in a label and
 * parsed back whenever it is read. After Subscribe hooks the control to a Monitor, update events
 * add their count only when the event's ActionID equals this control's ActionID. Reset events set
 * the count to zero whatever the ID. Label reads and writes made from other threads are passed to
 * the control's thread through Invoke.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using com.torratia.eftp.server.windows;
using com.torratia.emaillibrary;
using ActionListEnum = com.torratia.emaillibrary.ActionValues.ActionListEnum;

namespace com.torratia.eftp.server.controls {
    public partial class ActionCounter : UserControl {
        /// <summary>
        /// Kept in fields so the colour getters return the value last set rather than reading the
        /// labels.
        /// </summary>
        private Color _actionFontColor = Color.Black;
        private Color _actionCounterFontColor = Color.Black;

        public ActionCounter() {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to the enum's zero value; only update events carrying this ID change the count,
        /// so set it before events arrive.
        /// </summary>
        public ActionListEnum ActionID;

        public string ActionDescription {
            get {
                return GetLabelControlText(lblAction);
            }
            set {
                SetLabelControl(lblAction, value);
            }
        }

        /// <summary>
        /// An empty label is first set to "0" so the parse has text to read; commas are then
        /// stripped before parsing, so "1,234" gives 1234.
        /// </summary>
        public int ActionCounterNumber {
            get {
                string counterText = GetLabelControlText(lblActionCounter);
                if (counterText.Length == 0) {
                    SetLabelControl(lblActionCounter, "0");
                }
                return int.Parse(this.lblActionCounter.Text.Replace(",",""), NumberStyles.AllowThousands, CultureInfo.CurrentCulture);
            }
            set {
                // Written with group separators, so 1234 shows as "1,234" where the current
                // culture uses a comma.
                SetLabelControl(lblActionCounter,value.ToString("#,##0"));
            }
        }

        public Color ActionBackColor {
            get {
                return this.BackColor;
            }
            set {
                this.BackColor = value;
            }
        }

        public Color ActionCounterFontColor {
            get {
                return _actionCounterFontColor;
            }
            set {
                _actionCounterFontColor = value;
                this.lblActionCounter.ForeColor = _actionCounterFontColor;
            }
        }

        public Color ActionFontColor {
            get {
                return _actionFontColor;
            }
            set {
                _actionFontColor = value;
                this.lblAction.ForeColor = _actionFontColor;
            }
        }

        /// <summary>
        /// The sender must be a Monitor or the cast throws; each call adds another pair of
        /// handlers, so subscribing twice counts every update twice.
        /// </summary>
        public void Subscribe(Object sender) {
            Monitor monitor = (Monitor)sender;
            monitor.UpdateActionCounter += new UpdateActionCounterEvent(monitor_UpdateActionCounter);
            monitor.ResetActionCounter += new ResetActionCounterEvent(monitor_ResetActionCounter);
        }

        delegate void SetLabelControlCallback(Label label, string value);
        /// <summary>
        /// Off the control's thread it calls itself through Invoke, which waits while the control's
        /// thread sets the text.
        /// </summary>
        private void SetLabelControl(Label labelControl, string text) {
            if (labelControl.InvokeRequired) {
                SetLabelControlCallback callback = new SetLabelControlCallback(SetLabelControl);
                this.Invoke(callback, new object[] { labelControl, text });
            }
            else {
                labelControl.Text = text;
            }
        }

        delegate string GetLabelControlCallback(Label label);
        /// <summary>
        /// Uses the same marshalling as SetLabelControl; the object that Invoke returns is turned
        /// back into a string.
        /// </summary>
        private string GetLabelControlText(Label labelControl) {
            string returnText = "";
            if (labelControl.InvokeRequired) {
                GetLabelControlCallback callback = new GetLabelControlCallback(GetLabelControlText);
                returnText = this.Invoke(callback, new object[] {labelControl}).ToString();
                   
            }
            else {
                return labelControl.Text;
            }
            return returnText;
        }
        
        /// <summary>
        /// Resets this counter on any reset event, ignoring the event's ActionID and Counter.
        /// </summary>
        void monitor_ResetActionCounter(object source, CounterArgs args) {
            this.ActionCounterNumber = 0;
        }

        /// <summary>
        /// The += reads through the getter and writes through the setter: a label of "1,999" plus a
        /// Counter of 2 becomes "2,001".
        /// </summary>
        void monitor_UpdateActionCounter(object source, CounterArgs args) {
            if (args.ActionID == this.ActionID) {
                this.ActionCounterNumber += args.Counter;
            }
        }
    }
}
