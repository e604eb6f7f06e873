/*
 * Builds two menu trees from FunctionContext.FuncsTree: tree_all shows every menu entry, and
 * tree_usr shows only entries that have a row for the current operator in the table loaded from
 * CustomMenu.Xml. InitTree runs after construction; it adds the table's columns, so it expects one
 * call per instance. It then loads the file and fills and expands both trees. Clicking a node
 * whose ImageIndex is 0 raises ExecFunction with the node's Name, which is the function ID, and
 * its Text. Each title label toggles its tree's visibility.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Kingstar.Core;

namespace Glass
{
    public partial class MenuCtrl : UserControl
    {
        private static readonly string _currentPath = AppDomain.CurrentDomain.BaseDirectory;
        private static readonly string _customMenuConfigPath = _currentPath + @"CustomMenu.Xml";

        /// <summary>
        /// Holds the custom menu rows; InitTree fills it, and Rows.Find queries it while the custom
        /// tree is built.
        /// </summary>
        private DataTable _dt = new DataTable("CustomMenuSetting");

        public MenuCtrl()
        {
            InitializeComponent();
        }

        public void InitTree()
        {
            _dt.Columns.Add("ID", typeof(string));
            _dt.Columns.Add("Visible", typeof(bool));
            _dt.Columns.Add("OperID", typeof(string));
            // The key order is ID then OperID. Rows.Find in InitializeTree and AddChildNode passes
            // its values in that order.
            _dt.PrimaryKey = new DataColumn[2] { _dt.Columns[0],_dt.Columns[2] };

            // If the file is missing or unreadable, the exception is swallowed and the table stays
            // empty, so every Find fails and tree_usr gets no nodes.
            try
            {
                _dt.ReadXml(_customMenuConfigPath);
            }
            catch 
            { 
            }

            InitializeTree(tree_all, false);
            InitializeTree(tree_usr, true);

            tree_all.ExpandAll();
            tree_usr.ExpandAll();
        }

        /// <summary>
        /// Walks the top-level descriptors and adds a node for each menu entry whose Tag lacks
        /// "func*", then recurses through AddChildNode. In the custom tree, an entry with no
        /// matching row is skipped together with its whole subtree.
        /// </summary>
        private void InitializeTree(TreeView tv ,bool isCustom)
        {
            if (FunctionContext.FuncsTree != null)
            {
                foreach (var descr in FunctionContext.FuncsTree)
                {
                    if (descr.IsMenu && !descr.Tag.Contains("func*"))
                    {
                        if (isCustom)
                        {
                            if (_dt.Rows.Find(new object[2] { descr.ID, Kingstar.Core.AuthorityService.UserToken.ID }) == null) 
                                continue;//跳过不显示的记录
                        } 
                           
                        // Uses the ID as the caption when Name is blank; the node's Name is set to
                        // the ID, which the click handlers later report.
                        TreeNode tn = new TreeNode(string.IsNullOrWhiteSpace(descr.Name)?descr.ID: descr.Name);
                        tn.Name = descr.ID;
                        tn.ImageIndex = 0;
                        tn.SelectedImageIndex = 0;

                        // The entry with ID "100" gets no node of its own but still goes to
                        // AddChildNode, which puts its children at the root, beside the other
                        // top-level nodes.
                        if (descr.ID != "100")
                        {
                            tv.Nodes.Add(tn);
                        }

                        AddChildNode(tv,tn, descr, isCustom);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the menu children of func under parent, depth first. Children start at image index
        /// 1, and the named groups below get their own icon and a bold font. When a descriptor is
        /// not a parent, the recursive call resets its node to index 0, and the click handlers use
        /// that index to find executable entries.
        /// </summary>
        private void AddChildNode(TreeView tv, TreeNode parent, FunctionConfigureDescriptor func , bool isCustom)
        {
            if (func.IsParent)
            {
                foreach (var descr in func.FuncRuntimeProperty.Functions)
                {
                    if (descr.IsMenu)
                    {
                        if (isCustom)
                        {
                            // Children, like top-level entries, must match both the ID and the
                            // current operator's ID. A null ID becomes an empty one.
                            if (_dt.Rows.Find(new object[2] { descr.ID ?? "", Kingstar.Core.AuthorityService.UserToken.ID }) == null)  
                                continue; //跳过不显示的记录
                        }
                    

                        TreeNode tn = new TreeNode(string.IsNullOrWhiteSpace(descr.Name) ? descr.ID : descr.Name);
                        tn.Name = descr.ID;
                        tn.ImageIndex = 1;
                        tn.SelectedImageIndex = 1;
                        // Matching is on the exact display Name, so an entry with any other name
                        // keeps index 1 and the regular font.
                        if ("行情信息".Equals(descr.Name))
                        {
                            tn.ImageIndex = 1;
                            tn.SelectedImageIndex = 1;
                            tn.NodeFont = new System.Drawing.Font("宋体", 10F,FontStyle.Bold);
                        }
                        if ("交易委托".Equals(descr.Name))
                        {
                            tn.ImageIndex = 2;
                            tn.SelectedImageIndex = 2;
                            tn.NodeFont = new System.Drawing.Font("宋体", 10F, FontStyle.Bold);
                        }
                        if ("资金划转".Equals(descr.Name))
                        {
                            tn.ImageIndex = 3;
                            tn.SelectedImageIndex = 3;
                            tn.NodeFont = new System.Drawing.Font("宋体", 10F, FontStyle.Bold);
                        }
                        if ("提货管理".Equals(descr.Name))
                        {
                            tn.ImageIndex = 4;
                            tn.SelectedImageIndex = 4;
                            tn.NodeFont = new System.Drawing.Font("宋体", 10F,FontStyle.Bold);
                        }
                        if ("交易查询".Equals(descr.Name))
                        {
                            tn.ImageIndex = 5;
                            tn.SelectedImageIndex = 5;
                            tn.NodeFont = new System.Drawing.Font("宋体", 10F, FontStyle.Bold); ;
                        }
                        if ("风险预测".Equals(descr.Name))
                        {
                            tn.ImageIndex = 6;
                            tn.SelectedImageIndex = 6;
                            tn.NodeFont = new System.Drawing.Font("宋体", 10F, FontStyle.Bold);
                        }
                        if ("其它查询".Equals(descr.Name))
                        {
                            tn.ImageIndex = 5;
                            tn.SelectedImageIndex = 5;
                            tn.NodeFont = new System.Drawing.Font("宋体", 10F, FontStyle.Bold); ;
                        }
                        if ("系统管理".Equals(descr.Name))
                        {
                            tn.ImageIndex = 7;
                            tn.SelectedImageIndex = 7;
                            tn.NodeFont = new System.Drawing.Font("宋体", 10F, FontStyle.Bold);
                        }
                        if ("公告系统".Equals(descr.Name))
                        {
                            tn.ImageIndex = 8;
                            tn.SelectedImageIndex = 8;
                            tn.NodeFont = new System.Drawing.Font("宋体", 10F, FontStyle.Bold);
                        }

                        if (parent == null || parent.Name == "100")
                        {
                            tv.Nodes.Add(tn);
                        }
                        else
                            parent.Nodes.Add(tn);

                        AddChildNode(tv, tn, descr , isCustom);
                    }
                }
            }
            else
            {
                // Reached for a descriptor with no children, where index 0 marks the node as
                // clickable. Top-level nodes are created with index 0 as well, so clicking them
                // raises ExecFunction whether or not they have children.
                parent.ImageIndex = 0;   
                parent.SelectedImageIndex = 0;
            }
        }

        /// <summary>
        /// Setting the distance again on every resize keeps the title row at the 25 pixels set in
        /// the designer, and the tree takes the rest.
        /// </summary>
        private void splitContainer1_SizeChanged(object sender, EventArgs e)
        {
            splitContainer1.SplitterDistance = 25;
        }

        private void splitContainer2_SizeChanged(object sender, EventArgs e)
        {
            splitContainer2.SplitterDistance = 25;
        }
        /// <summary>
        /// Flips the label's _arrow_dir flag and shows the tree only while the flag is true, then
        /// repaints the label after the change.
        /// </summary>
        private void menu_title_all_Click(object sender, EventArgs e)
        {
            if (menu_title_all._arrow_dir)
            {
                menu_title_all._arrow_dir = false;
                tree_all.Visible = false;
            }
            else
            {
                menu_title_all._arrow_dir = true;
                tree_all.Visible = true;
            }

            menu_title_all.Invalidate(this.menu_title_all.ClientRectangle, false);
        }
        private void menu_title_usr_Click(object sender, EventArgs e)
        {
            if (menu_title_usr._arrow_dir)
            {
                menu_title_usr._arrow_dir = false;
                tree_usr.Visible = false;
            }
            else
            {
                menu_title_usr._arrow_dir = true;
                tree_usr.Visible = true;
            }

            menu_title_usr.Invalidate(this.menu_title_usr.ClientRectangle, false);
        }

        //添加事件
        public event ExecFunctionEventHandler ExecFunction;

        private void OnExecFunction(ExecFunctionEventArgs e)
        {
            if (ExecFunction != null)
            {
                ExecFunction(this, e);
            }
        }

        /// <summary>
        /// GetNodeAt returns null for clicks on empty space. Nodes with an image index other than 0
        /// have children and are ignored; otherwise the node is selected first, and then its ID and
        /// caption are raised.
        /// </summary>
        private void tree_all_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = tree_all.GetNodeAt(e.X, e.Y);
            if (node != null)
            {
                if (node.ImageIndex != 0)
                    return;
                
                tree_all.SelectedNode = node;
                OnExecFunction(new ExecFunctionEventArgs(node.Name, node.Text));
            }
        }

        /// <summary>
        /// Mirrors tree_all_MouseDown for the custom tree, so both trees raise the same event with
        /// the same kind of arguments.
        /// </summary>
        private void tree_usr_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = tree_usr.GetNodeAt(e.X, e.Y);
            if (node != null)
            {
                if (node.ImageIndex != 0)
                    return;
                
                tree_usr.SelectedNode = node;
                OnExecFunction(new ExecFunctionEventArgs(node.Name, node.Text));
            }
        }
    }
}
