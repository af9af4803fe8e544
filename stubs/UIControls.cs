// Stand-in for the UI control library's group panel container and combo box tree. Plain: group
// panels are stacked top to bottom, each a header text over its control, and do not collapse or
// move; the combo box tree is a text box over a tree of nodes whose picked path it shows.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    /// <summary>
    /// Group panels stacked top to bottom in the order they were added.
    /// </summary>
    public class GroupPanelContainer : FlowLayoutPanel
    {
        public GroupPanelContainer()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
        }

        public bool AllowGroupHeaderContextMenuManagement { get; set; }

        public bool AllowGroupPanelReordering { get; set; }

        public bool AllowGroupPanelShowHide { get; set; }

        public bool AllowMultipleOpenGroups { get; set; }

        /// <summary>
        /// The group panels from top to bottom.
        /// </summary>
        public List<GroupPanelControl> GroupPanels
        {
            get
            {
                List<GroupPanelControl> groupPanels = new List<GroupPanelControl>();
                foreach (Control control in Controls)
                {
                    groupPanels.Add((GroupPanelControl)control);
                }
                return groupPanels;
            }
        }

        /// <summary>
        /// Adds a group panel below the others: the header text over the control.
        /// </summary>
        public GroupPanelControl AddGroupPanel(string headerText, Control innerControl)
        {
            GroupPanelControl groupPanel = new GroupPanelControl(headerText, innerControl);
            groupPanel.Width = ClientSize.Width;
            Controls.Add(groupPanel);
            return groupPanel;
        }
    }

    /// <summary>
    /// One group panel: a header text over its control.
    /// </summary>
    public class GroupPanelControl : Panel
    {
        private readonly Label m_header;

        public GroupPanelControl(string headerText, Control innerControl)
        {
            m_header = new Label();
            m_header.Text = headerText;
            m_header.Dock = DockStyle.Top;
            InnerControl = innerControl;
            innerControl.Top = m_header.Height;
            Height = m_header.Height + innerControl.Height;

            // Docked controls are laid out from the last added, so the header goes in last to sit
            // on top.
            Controls.Add(innerControl);
            Controls.Add(m_header);
        }

        public string HeaderText
        {
            get { return m_header.Text; }
        }

        public Control InnerControl { get; private set; }
    }
}

namespace Bentley.UI.Controls.WinForms
{
    /// <summary>
    /// A text box over a tree of nodes: picking a node shows its path in the text.
    /// </summary>
    public class ComboBoxTree : UserControl
    {
        private readonly TextBox m_textBox;
        private readonly TreeView m_treeView;

        public ComboBoxTree()
        {
            m_textBox = new TextBox();
            m_textBox.ReadOnly = true;
            m_textBox.Dock = DockStyle.Top;
            m_treeView = new TreeView();
            m_treeView.Dock = DockStyle.Fill;
            m_treeView.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
            Controls.Add(m_treeView);
            Controls.Add(m_textBox);
        }

        public TreeNodeCollection Nodes
        {
            get { return m_treeView.Nodes; }
        }

        public string PathSeparator
        {
            get { return m_treeView.PathSeparator; }
            set { m_treeView.PathSeparator = value; }
        }

        public TreeNode SelectedNode
        {
            get { return m_treeView.SelectedNode; }
            set { m_treeView.SelectedNode = value; }
        }

        /// <summary>
        /// The node whose path of node texts, joined by PathSeparator, is the given one, or null.
        /// </summary>
        public TreeNode FindNodeByPath(string path)
        {
            TreeNode found = null;
            TreeNodeCollection nodes = m_treeView.Nodes;
            foreach (string text in path.Split(new string[] { PathSeparator }, StringSplitOptions.None))
            {
                found = null;
                foreach (TreeNode node in nodes)
                {
                    if (node.Text == text)
                    {
                        found = node;
                        break;
                    }
                }
                if (null == found)
                {
                    return null;
                }
                nodes = found.Nodes;
            }
            return found;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            m_textBox.Text = Text;
        }

        private void OnAfterSelect(object sender, TreeViewEventArgs e)
        {
            Text = e.Node.FullPath;
        }
    }
}
