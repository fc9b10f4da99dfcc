using System.Drawing;

namespace com.torratia.eftp.client.controls
{
    /// <summary>
    /// The status of a tree node and the colours it is drawn with; the colours follow the status
    /// the same way the queue's status column does (QueueListItem.AssignStatus).
    /// </summary>
    public class NodeProperty
    {
        public NodeStatusType NodeStatus;
        public string StatusText = "";

        public NodeProperty(NodeStatusType nodeStatus)
        {
            this.NodeStatus = nodeStatus;
        }

        public Color BackgroundColor
        {
            get { return Color.Empty; }
        }

        public Color ForeColor
        {
            get
            {
                switch (NodeStatus)
                {
                    case NodeStatusType.Failed:
                        return Color.Red;
                    case NodeStatusType.Pending:
                        return Color.Brown;
                    case NodeStatusType.Success:
                        return Color.Green;
                    case NodeStatusType.Canceled:
                        return Color.Purple;
                    default:
                        return Color.Black;
                }
            }
        }
    }
}
