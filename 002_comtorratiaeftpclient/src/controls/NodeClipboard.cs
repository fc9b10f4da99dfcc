using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using com.torratia.eftp.client.windows;

namespace com.torratia.eftp.client.controls
{
    /// <summary>
    /// Holds the tree nodes copied or cut in one of the directory controls until they are pasted.
    /// Every change reports the number of nodes held, so the controls can show or hide Paste.
    /// </summary>
    public class NodeClipboard
    {
        public enum CopyCutTypeEnum
        {
            Copy,
            Cut
        }

        public event FileTransferWindow.NodeClipboardChangeEventHandler NodeClipboardChange;

        public CopyCutTypeEnum CopyCutType = CopyCutTypeEnum.Copy;
        public FileTransferWindow.DirectoryControlType SourceDirectoryType = FileTransferWindow.DirectoryControlType.Local;

        private List<TreeNode> _nodes = new List<TreeNode>();

        public void SetNodes(ArrayList nodes)
        {
            _nodes = new List<TreeNode>();
            if (nodes != null)
                foreach (object node in nodes)
                    if (node is TreeNode)
                        _nodes.Add((TreeNode)node);

            if (NodeClipboardChange != null)
                NodeClipboardChange(_nodes.Count);
        }

        public List<TreeNode> GetNodes()
        {
            return new List<TreeNode>(_nodes);
        }

        public void ClearNodes()
        {
            _nodes.Clear();

            if (NodeClipboardChange != null)
                NodeClipboardChange(0);
        }
    }
}
