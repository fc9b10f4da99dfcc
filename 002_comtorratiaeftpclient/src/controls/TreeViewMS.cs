using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace com.torratia.eftp.client.controls
{
    /// <summary>
    /// A TreeView whose nodes can be multi-selected: a plain click selects one node, Ctrl+click
    /// adds or removes a node, Shift+click selects the sibling range from the last clicked node.
    /// SelectedNodes holds the selection (TreeNode items) and is kept highlighted.
    /// </summary>
    public class TreeViewMS : TreeView
    {
        private ArrayList _selectedNodes = new ArrayList();
        private TreeNode _lastNode;

        public ArrayList SelectedNodes
        {
            get { return _selectedNodes; }
            set
            {
                ClearSelectionHighlight();
                _selectedNodes = value ?? new ArrayList();
                HighlightSelection();
            }
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);

            // With Ctrl a node already selected is taken out of the selection instead.
            if ((ModifierKeys & Keys.Control) == Keys.Control && e.Node != null && _selectedNodes.Contains(e.Node))
            {
                e.Cancel = true;
                ClearSelectionHighlight();
                _selectedNodes.Remove(e.Node);
                HighlightSelection();
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            bool control = (ModifierKeys & Keys.Control) == Keys.Control;
            bool shift = (ModifierKeys & Keys.Shift) == Keys.Shift;

            if (node != null)
            {
                ClearSelectionHighlight();
                if (control)
                {
                    if (!_selectedNodes.Contains(node))
                        _selectedNodes.Add(node);
                }
                else if (shift && _lastNode != null && _lastNode.Parent == node.Parent && _lastNode != node)
                {
                    TreeNodeCollection siblings = node.Parent == null ? this.Nodes : node.Parent.Nodes;
                    int start = System.Math.Min(_lastNode.Index, node.Index);
                    int end = System.Math.Max(_lastNode.Index, node.Index);
                    _selectedNodes.Clear();
                    for (int i = start; i <= end; i++)
                        _selectedNodes.Add(siblings[i]);
                }
                else
                {
                    _selectedNodes.Clear();
                    _selectedNodes.Add(node);
                }
                if (!shift)
                    _lastNode = node;
                HighlightSelection();
            }

            base.OnAfterSelect(e);
        }

        private void HighlightSelection()
        {
            foreach (TreeNode n in _selectedNodes)
            {
                if (n.TreeView != this)
                    continue;
                // Only the background marks the selection; the fore colour shows the node's status.
                n.BackColor = Color.LightSteelBlue;
            }
        }

        private void ClearSelectionHighlight()
        {
            foreach (TreeNode n in _selectedNodes)
            {
                if (n.TreeView != this)
                    continue;
                n.BackColor = Color.Empty;
            }
        }
    }
}
