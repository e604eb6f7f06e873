/*
 * Example host for Glass: it does the host program's part and no more. It signs an operator in,
 * fills the function registry, puts the side menu (FDockCtrl) on the left and the window host
 * (FuncPanel) beside it, and opens or brings to the front a window for each function started
 * from the menu. CustomMenu.Xml beside the exe chooses the entries of 自定义菜单.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Glass;
using Kingstar.Core;

namespace GlassExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            AuthorityService.UserToken = new UserToken { ID = "8001" };
            FunctionConfigureDescriptor root = Func("100", "交易终端",
                Func("101", "行情信息", Func("10101", "实时行情"), Func("10102", "分时走势")),
                Func("102", "交易委托", Func("10201", "买入委托"), Func("10202", "卖出委托")),
                Func("105", "交易查询", Func("10501", "成交查询")),
                Func("107", "系统管理", Func("10701", "修改密码")));
            FunctionConfigureDescriptor service = Func("200", "行情服务");
            service.IsMenu = false;
            FunctionConfigureDescriptor hidden = Func("300", "行情推送");
            hidden.Tag = "func*";
            FunctionContext.FuncsTree = new List<FunctionConfigureDescriptor> { root, service, hidden };

            Form main = new Form();
            main.Text = "交易终端";
            main.Size = new Size(800, 560);
            FuncPanel panel = new FuncPanel();
            panel.Dock = DockStyle.Fill;
            FDockCtrl dock = new FDockCtrl();
            dock.Dock = DockStyle.Left;
            dock.InitTree();
            dock.OnDockSize += delegate(object sender, SizeEventArgs e) { dock.Width = e._width; };
            dock.getMenuCtrl().ExecFunction += delegate(object sender, ExecFunctionEventArgs e)
            {
                Console.WriteLine("ExecFunction " + e.ID + " " + e.Caption);
                if (panel.FindForm(e.ID))
                {
                    panel.FrontForm(e.ID);
                    return;
                }
                Form f = new Form();
                // A child window is made non-top-level before it is handed on, so that Mono lays
                // it out to fill the panel.
                f.TopLevel = false;
                f.Text = e.Caption;
                Label title = new Label();
                title.Text = e.Caption;
                title.Dock = DockStyle.Top;
                Button close = new Button();
                close.Text = "关闭";
                close.Dock = DockStyle.Bottom;
                close.Click += delegate { panel.DeleForm(e.ID); };
                f.Controls.Add(title);
                f.Controls.Add(close);
                panel.AddForm(e.Caption, e.ID, f);
            };
            main.Controls.Add(panel);
            main.Controls.Add(dock);
            Application.Run(main);
        }

        static FunctionConfigureDescriptor Func(string id, string name, params FunctionConfigureDescriptor[] children)
        {
            FunctionConfigureDescriptor d = new FunctionConfigureDescriptor();
            d.ID = id;
            d.Name = name;
            d.IsMenu = true;
            d.FuncRuntimeProperty.Functions.AddRange(children);
            return d;
        }
    }
}
