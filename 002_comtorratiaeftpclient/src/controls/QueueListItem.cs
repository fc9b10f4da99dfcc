/*
 * Shows one transfer queue entry as a list view row and can write it out as XML. The constructor
 * appends five subitems, so columns 1 to 5 hold start time, end time, elapsed time, description
 * and message, with the status word in column 0. Setting QueueItemStatus to a finishing status
 * stamps the end time and elapsed time, then AssignStatus redraws the status text and color.
 * RefreshMultipartMessage rebuilds the message column from the part counters. Serialize copies the
 * displayed texts, plus the status, target and request type, into a new QueueListItem element.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;

using com.torratia.logginghandler;
using com.torratia.filetransfer.custom.requestobjects;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using com.torratia.eftp.client.windows;

#endregion

namespace com.torratia.eftp.client.controls
{
    #region QueueListItem Class

    /// <summary>
    /// For formatting and serializing items displayed in the UI
    /// *********************************************************************
    /// </summary>
    public class QueueListItem : ListViewItem
    {
        #region Class Variables

        /// <summary>
        /// Written out as the ID attribute by Serialize.
        /// </summary>
        public string ProcessID = "";
        /// <summary>
        /// PartsReceived and NumberOfParts are read only by RefreshMultipartMessage, so they must
        /// be set before it is called.
        /// </summary>
        public int PartsReceived = 0;
        public int NumberOfParts = 0;
        public RequestObjectTypeEnum RequestObjectType = RequestObjectTypeEnum.FilePutRequest;
        /// <summary>
        /// Until QueueItemStatus is given a finishing status, this returns the construction time
        /// plus twelve months, taken from the field's initializer.
        /// </summary>
        public DateTime SuccessMarkDateTime
        {
            get
            {
                return _successMarkDateTime;
            }
        }

        public DateTime StartMarkDateTime
        {
            get
            {
                return _startMarkDateTime;
            }
        }

        /// <summary>
        /// Only the displayed start text changes; StartMarkDateTime and the elapsed time are still
        /// measured from when the item was constructed.
        /// </summary>
        public void SetStartMarkDateTime(string startDateTime)
        {
            _startDateTimeItem.Text = startDateTime;
        }

        public void SetSuccessMarkDateTime(string successMarkDateTime)
        {
            _successMarkDateTimeItem.Text = successMarkDateTime;
        }

        public void SetTimeSpan(string timeSpan)
        {
            _timeSpanItem.Text = timeSpan;
        }

        public void SetMessage(string message)
        {
            _messageItem.Text = message;
        }

        private NodeStatusType _nodeStatus = NodeStatusType.Clear;
        public NodeStatusType QueueItemStatus
        {
            get
            {
                return _nodeStatus;
            }

            set
            {
                _nodeStatus = value;
                // Every status except Pending and Clear counts as finished. The end time is
                // stamped and the elapsed time is shown as two-digit hours, minutes and seconds;
                // for example, a start of 10:00:05 and an end of 10:02:40 give 00:02:35. Setting a
                // finishing status again restamps both values.
                if (_nodeStatus != NodeStatusType.Pending && _nodeStatus != NodeStatusType.Clear)
                {
                    _successMarkDateTime = DateTime.Now;
                    _successMarkDateTimeItem.Text = _successMarkDateTime.ToString("HH:mm:ss");

                    TimeSpan totalSpan = _successMarkDateTime.Subtract(_startMarkDateTime);
                    _timeSpanItem.Text = string.Format("{0}:{1}:{2}", totalSpan.Hours.ToString("0#"), totalSpan.Minutes.ToString("0#"), totalSpan.Seconds.ToString("0#"));
                }

                this.AssignStatus(_nodeStatus);
            }
        }

        /// <summary>
        /// Changes only column 0, because the constructor turns off UseItemStyleForSubItems, so the
        /// bold font and the color do not reach the subitems. Calling this directly changes the
        /// status without stamping an end time. A value not handled by the switch keeps the old
        /// text and color.
        /// </summary>
        public void AssignStatus(NodeStatusType nodeStatus)
        {
            Font ff = this.Font;
            this.Font = new Font(ff.FontFamily, ff.Size, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            _nodeStatus = nodeStatus;

            switch (nodeStatus)
            {
                case NodeStatusType.Clear:
                    this.Text = "Clear";
                    this.ForeColor = Color.Black;
                    break;

                case NodeStatusType.Failed:
                    this.Text = "Failed";
                    this.ForeColor = Color.Red;
                    break;

                case NodeStatusType.Pending:
                    this.Text = "Pending";
                    this.ForeColor = Color.Brown;
                    break;

                case NodeStatusType.Success:
                    this.Text = "Success";
                    this.ForeColor = Color.Green;
                    break;

                case NodeStatusType.Canceled:
                    this.Text = "Canceled";
                    this.ForeColor = Color.Purple;
                    break;
            }
        }

        public string QueueItemDescription
        {
            get
            {
                return _descriptionItem.Text;
            }

            set
            {
                _descriptionItem.Text = value;
            }
        }

        public string QueueItemMessage
        {
            set
            {
                _messageItem.Text = value;
            }
        }


        /// <summary>
        /// Holds labels of missing parts, used only by RefreshMultipartMessage; empty means no
        /// missing list is shown.
        /// </summary>
        public string[] PartsMissing = new string[] {  };
        public List<int> PartNumbersReceived = new List<int>();

        private ListViewItem.ListViewSubItem _startDateTimeItem = new ListViewItem.ListViewSubItem();
        private ListViewItem.ListViewSubItem _successMarkDateTimeItem = new ListViewItem.ListViewSubItem();
        private ListViewItem.ListViewSubItem _timeSpanItem = new ListViewItem.ListViewSubItem();
        private ListViewItem.ListViewSubItem _descriptionItem = new ListViewItem.ListViewSubItem();
        private ListViewItem.ListViewSubItem _messageItem = new ListViewItem.ListViewSubItem();
        private DateTime _successMarkDateTime = DateTime.Now.AddMonths(12);
        private DateTime _startMarkDateTime = DateTime.Now;
        /// <summary>
        /// Written out as the ActionTarget attribute; defaults to Local.
        /// </summary>
        public FileTransferWindow.DirectoryControlType ActionTarget = FileTransferWindow.DirectoryControlType.Local;

        #endregion

        #region Constructors

        public QueueListItem()
        {
            // Starts the start timer
            _startMarkDateTime = DateTime.Now;

            this.Checked = false;

            // Add the subitems to this item.
            this.SubItems.Add(_startDateTimeItem);
            // The order of these adds fixes the column indexes: column 0 is the item's own text,
            // so the start time lands in column 1 and the message in column 5.
            this.SubItems.Add(_successMarkDateTimeItem);
            this.SubItems.Add(_timeSpanItem);
            this.SubItems.Add(_descriptionItem);
            this.SubItems.Add(_messageItem);

            this._startDateTimeItem.Text = _startMarkDateTime.ToString("HH:mm:ss");
            this._startDateTimeItem.ForeColor = Color.Black;
            this._timeSpanItem.Text = "";
            // Lets each subitem keep its own color and font, so the start time stays black while
            // AssignStatus colors only the status column.
            this.UseItemStyleForSubItems = false;
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Logs the error and returns null if creating or appending the attribute fails. Serialize
        /// ignores the result, so a failed attribute is simply absent from the element.
        /// </summary>
        private XmlAttribute AddXMLAttribute(XmlDocument xmlDocument, XmlNode xmlNode, string name, string value)
        {
            try
            {
                XmlAttribute xa = xmlDocument.CreateAttribute(name);
                xa.Value = value;
                xmlNode.Attributes.Append(xa);
                return xa;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
                return null;
            }
        }

        /// <summary>
        /// Logs the error and returns null on failure instead of throwing.
        /// </summary>
        private XmlElement AddXMLElement(XmlDocument xmlDocument, XmlElement parentXMLElement, string nodeName, string innerText)
        {
            try
            {
                XmlElement xe = xmlDocument.CreateElement(nodeName);
                xe.InnerText = innerText;
                parentXMLElement.AppendChild(xe);
                return xe;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
                return null;
            }
        }
        #endregion

        #region Public Functions

        internal void RefreshMultipartMessage()
        {
            string message = "";

            // The missing list is shown only for 1 to 9 entries; with none, or with 10 or more,
            // only the counts appear. For example, 3 of 5 received with PartsMissing {"2","4"}
            // gives "3 of 5 parts received [#2,4 Missing]".
            if (this.PartsMissing.Length < 10 && this.PartsMissing.Length > 0)
            {
                string missingParts = "";
                foreach (string part in this.PartsMissing)
                    missingParts += part + ",";

                // Drops the trailing comma left by the loop.
                if (missingParts.Length > 0)
                    missingParts = missingParts.Remove(missingParts.Length - 1, 1);

                message = string.Format("{0} of {1} parts received [#{2} Missing]", this.PartsReceived, this.NumberOfParts, missingParts);
            }
            else
                message = string.Format("{0} of {1} parts received", this.PartsReceived, this.NumberOfParts);

            _messageItem.Text = message;
        }

        #endregion

        #region Public Serialization Functions

        /// <summary>
        /// The element is created but not appended, so the caller must attach it. Times are saved
        /// as the displayed HH:mm:ss strings, so no date is kept. Any failure is logged and returns
        /// null.
        /// </summary>
        public XmlNode Serialize(XmlDocument xmlDocument)
        {
            try
            {
                XmlNode element = xmlDocument.CreateNode(XmlNodeType.Element, "QueueListItem", "");
                AddXMLAttribute(xmlDocument, element, "ID", this.ProcessID.ToString());
                AddXMLAttribute(xmlDocument, element, "Status", _nodeStatus.ToString());
                AddXMLAttribute(xmlDocument, element, "StartTime", _startDateTimeItem.Text.ToString());
                AddXMLAttribute(xmlDocument, element, "EndTime", _successMarkDateTimeItem.Text.ToString());
                AddXMLAttribute(xmlDocument, element, "TimeSpan", _timeSpanItem.Text.ToString());
                AddXMLAttribute(xmlDocument, element, "Description", _descriptionItem.Text.ToString());
                AddXMLAttribute(xmlDocument, element, "Message", _messageItem.Text.ToString());
                AddXMLAttribute(xmlDocument, element, "ActionTarget", this.ActionTarget.ToString());
                AddXMLAttribute(xmlDocument, element, "RequestObjectType", this.RequestObjectType.ToString());
                return element;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), Categories.EXCEPTION_CATEGORY, 0, 0, System.Diagnostics.TraceEventType.Error);
                return null;
            }
        }

        #endregion
    }

    #endregion
}
