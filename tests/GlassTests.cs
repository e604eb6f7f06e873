/*
 * Drives the Glass menu, dock and window host through their controls. Menu() sets process-wide
 * state (the signed-in operator, FunctionContext.FuncsTree and a CustomMenu.Xml beside the
 * assembly) and only then builds a MenuCtrl and calls InitTree, so every test that needs trees
 * calls it first. G4 also calls it first and drops the result, so the registry and file are in
 * place before FDockCtrl is built. G2 and G3 show the menu before clicking. G5 uses FuncPanel
 * alone, finding, raising and removing windows by the IDs it added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Glass;
using Kingstar.Core;
using Xunit;

namespace Tests
{
    public class GlassTests
    {
        /// <summary>
        /// Signs operator 8001 in, fills the registry and writes the CustomMenu.Xml that MenuCtrl
        /// reads beside the running assembly.
        /// </summary>
        static MenuCtrl Menu()
        {
            AuthorityService.UserToken = new UserToken { ID = "8001" };
            // Service is taken out of the menu by IsMenu = false and hidden carries the func* tag;
            // G1 expects neither 200 nor 300 in any tree.
            FunctionConfigureDescriptor service = Func("200", "行情服务");
            service.IsMenu = false;
            FunctionConfigureDescriptor hidden = Func("300", "行情推送");
            hidden.Tag = "func*";
            FunctionContext.FuncsTree = new List<FunctionConfigureDescriptor>
            {
                Func("100", "交易终端",
                    Func("101", "行情信息", Func("10101", "实时行情"), Func("10102", "分时走势")),
                    Func("102", "交易委托", Func("10201", "买入委托")),
                    Func("109", "", Func("10901", "持仓"), Func("10902", null))),
                Func("900", "帮助"),
                service,
                hidden
            };
            // The file sits in BaseDirectory, so each call overwrites the same file; rows pair a
            // function ID with an operator ID.
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "CustomMenu.Xml",
                "<NewDataSet>" + Row("100", "8001") + Row("900", "9999") + Row("101", "8001") + Row("10101", "9999") + Row("10102", "8001") + "</NewDataSet>");
            MenuCtrl menu = new MenuCtrl();
            menu.InitTree();
            return menu;
        }

        static string Row(string id, string oper)
        {
            return "<CustomMenuSetting><ID>" + id + "</ID><Visible>true</Visible><OperID>" + oper + "</OperID></CustomMenuSetting>";
        }

        /// <summary>
        /// Every descriptor made here is a menu entry; callers switch IsMenu off or set Tag
        /// afterwards.
        /// </summary>
        static FunctionConfigureDescriptor Func(string id, string name, params FunctionConfigureDescriptor[] children)
        {
            FunctionConfigureDescriptor d = new FunctionConfigureDescriptor { ID = id, Name = name, IsMenu = true };
            d.FuncRuntimeProperty.Functions.AddRange(children);
            return d;
        }

        /// <summary>
        /// Renders nodes as Name:Text:ImageIndex, with children in parentheses, recursing so one
        /// string compares a whole tree.
        /// </summary>
        static string Shape(TreeNodeCollection nodes)
        {
            return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Name + ":" + n.Text + ":" + n.ImageIndex + (n.Nodes.Count > 0 ? "(" + Shape(n.Nodes) + ")" : "")));
        }

        [Fact]
        public void G1_trees_hold_the_menu_entries_and_the_operators_custom_ones()
        {
            MenuCtrl menu = Menu();
            TreeView all = Ui.Field<TreeView>(menu, "tree_all");
            TreeView usr = Ui.Field<TreeView>(menu, "tree_usr");

            // Expected: no node for root 100 itself, its sections at top level, a blank or null
            // name shown as the ID (109, 10902), sections with image 1 or 2 and leaves with 0.
            Assert.Equal("101:行情信息:1(10101:实时行情:0,10102:分时走势:0),102:交易委托:2(10201:买入委托:0),109:109:1(10901:持仓:0,10902:10902:0),900:帮助:0", Shape(all.Nodes));
            // Nodes[1] is section 102 and Nodes[2] is section 109; only the first is expected in
            // bold.
            Assert.True(all.Nodes[1].NodeFont.Bold);
            Assert.False(all.Nodes[2].NodeFont.Bold);
            // Entries by ID and operator: 900 and 10101 are another operator's.
            Assert.Equal("101:行情信息:1(10102:分时走势:0)", Shape(usr.Nodes));
        }

        [Fact]
        public void G2_a_leaf_starts_its_function_and_a_section_does_not()
        {
            MenuCtrl menu = Menu();
            // The menu is shown so the tree is laid out and node Bounds give real click points.
            Ui.Show(menu);
            TreeView all = Ui.Field<TreeView>(menu, "tree_all");
            List<ExecFunctionEventArgs> started = new List<ExecFunctionEventArgs>();
            menu.ExecFunction += (s, e) => started.Add(e);

            Rectangle section = all.Nodes["101"].Bounds;
            Ui.Click(all, MouseButtons.Left, section.X + 2, section.Y + 2);
            Assert.Empty(started);

            Rectangle leaf = all.Nodes["101"].Nodes["10102"].Bounds;
            Ui.Click(all, MouseButtons.Left, leaf.X + 2, leaf.Y + 2);
            // Single() also fails if the section click had raised an event, so exactly one start
            // is checked.
            Assert.Equal("10102", started.Single().ID);
            Assert.Equal("分时走势", started.Single().Caption);
            // The clicked leaf is also expected to become the selected node.
            Assert.Equal("10102", all.SelectedNode.Name);
        }

        [Fact]
        public void G3_a_title_click_folds_the_tree_and_turns_the_arrow_and_a_second_unfolds()
        {
            MenuCtrl menu = Menu();
            Ui.Show(menu);
            menLabel title = Ui.Field<menLabel>(menu, "menu_title_all");
            TreeView all = Ui.Field<TreeView>(menu, "tree_all");

            Ui.Raise(title, "OnClick", EventArgs.Empty);
            Assert.False(all.Visible);
            // _arrow_dir false marks the folded state; the second click has to restore both the
            // tree and the arrow.
            Assert.False(title._arrow_dir);

            Ui.Raise(title, "OnClick", EventArgs.Empty);
            Assert.True(all.Visible);
            Assert.True(title._arrow_dir);
        }

        [Fact]
        public void G4_the_dock_folds_to_its_tab_and_the_tab_unfolds_it_after_a_collapsed_paint()
        {
            Menu();
            FDockCtrl dock = new FDockCtrl();
            // Read before folding, so the unfold can be checked to report the same width back.
            int width = dock.getSplitCtr().Width;
            List<int> widths = new List<int>();
            dock.OnDockSize += (s, e) => widths.Add(e._width);

            dock.HideCtrl();
            // Folding is expected to report 23 exactly once through OnDockSize.
            Assert.Equal(new[] { 23 }, widths);
            Assert.False(dock.getSplitCtr().Visible);

            // The tab's bounds come from painting it: before that, a click on it does nothing.
            Ui.Raise(dock, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Single(widths);

            // Paints into an off-screen bitmap so no window is needed; the same click at (5, 5)
            // then falls on the tab.
            using (Bitmap bmp = new Bitmap(dock.Width, dock.Height))
            using (Graphics g = Graphics.FromImage(bmp))
                Ui.Raise(dock, "OnPaint", new PaintEventArgs(g, dock.ClientRectangle));
            Ui.Raise(dock, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal(new[] { 23, width }, widths);
            Assert.True(dock._show);
        }

        [Fact]
        public void G5_function_windows_are_added_found_brought_to_front_and_closed()
        {
            FuncPanel panel = new FuncPanel();
            Form quotes = new Form(), orders = new Form();
            panel.AddForm("实时行情", "10101", quotes);
            panel.AddForm("买入委托", "10201", orders);
            // The last added window is expected at Controls[0], and added forms lose TopLevel,
            // which a Form needs before it can sit inside another control.
            Assert.Same(orders, panel.Controls[0]);
            Assert.False(quotes.TopLevel);

            Assert.True(panel.FindForm("10101"));
            Assert.True(panel.FrontForm("10101"));
            Assert.Same(quotes, panel.Controls[0]);

            Assert.True(panel.DeleForm("10101"));
            Assert.False(panel.FindForm("10101"));
            // _forms holds the entries by _id; DeleForm is expected to drop the entry and the
            // control together.
            Assert.Equal(new[] { "10201" }, panel._forms.Select(f => f._id));
            Assert.Equal(new Control[] { orders }, panel.Controls.Cast<Control>());

            // Unknown IDs give false rather than throwing.
            Assert.False(panel.FrontForm("999"));
            Assert.False(panel.DeleForm("999"));
            // A Panel is refused with InvalidCastException, so only Form instances may be passed.
            Assert.Throws<InvalidCastException>(() => panel.AddForm("x", "x", new Panel()));
        }
    }
}
