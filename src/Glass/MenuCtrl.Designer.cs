namespace Glass
{
    partial class MenuCtrl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuCtrl));
            this.tabCtrl = new System.Windows.Forms.TabControl();
            this.tabAllmenu = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.menu_title_all = new Glass.menLabel();
            this.tree_all = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabUsrmenu = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.menu_title_usr = new Glass.menLabel();
            this.tree_usr = new System.Windows.Forms.TreeView();
            this.tabCtrl.SuspendLayout();
            this.tabAllmenu.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabUsrmenu.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrl
            // 
            this.tabCtrl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabCtrl.Controls.Add(this.tabAllmenu);
            this.tabCtrl.Controls.Add(this.tabUsrmenu);
            this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrl.ItemSize = new System.Drawing.Size(60, 18);
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Margin = new System.Windows.Forms.Padding(0);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.Padding = new System.Drawing.Point(0, 0);
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(196, 427);
            this.tabCtrl.TabIndex = 0;
            // 
            // tabAllmenu
            // 
            this.tabAllmenu.AutoScroll = true;
            this.tabAllmenu.Controls.Add(this.splitContainer1);
            this.tabAllmenu.Location = new System.Drawing.Point(4, 4);
            this.tabAllmenu.Margin = new System.Windows.Forms.Padding(0);
            this.tabAllmenu.Name = "tabAllmenu";
            this.tabAllmenu.Size = new System.Drawing.Size(188, 401);
            this.tabAllmenu.TabIndex = 0;
            this.tabAllmenu.Text = "全部菜单";
            this.tabAllmenu.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel1.Controls.Add(this.menu_title_all);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tree_all);
            this.splitContainer1.Size = new System.Drawing.Size(188, 401);
            this.splitContainer1.SplitterDistance = 25;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.SizeChanged += new System.EventHandler(this.splitContainer1_SizeChanged);
            // 
            // menu_title_all
            // 
            this.menu_title_all.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menu_title_all.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.menu_title_all.Image = global::Glass.Properties.Resources.icon_7;
            this.menu_title_all.Location = new System.Drawing.Point(0, 0);
            this.menu_title_all.Margin = new System.Windows.Forms.Padding(0);
            this.menu_title_all.Name = "menu_title_all";
            this.menu_title_all.Size = new System.Drawing.Size(188, 25);
            this.menu_title_all.TabIndex = 0;
            this.menu_title_all.Text = "交易终端";
            this.menu_title_all.Click += new System.EventHandler(this.menu_title_all_Click);
            // 
            // tree_all
            // 
            this.tree_all.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tree_all.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_all.ImageIndex = 0;
            this.tree_all.ImageList = this.imageList1;
            this.tree_all.ItemHeight = 18;
            this.tree_all.Location = new System.Drawing.Point(0, 0);
            this.tree_all.Margin = new System.Windows.Forms.Padding(0);
            this.tree_all.Name = "tree_all";
            this.tree_all.SelectedImageIndex = 0;
            this.tree_all.Size = new System.Drawing.Size(188, 375);
            this.tree_all.TabIndex = 1;
            this.tree_all.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tree_all_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "sub.bmp");
            this.imageList1.Images.SetKeyName(1, "icon_1.bmp");
            this.imageList1.Images.SetKeyName(2, "icon_2.bmp");
            this.imageList1.Images.SetKeyName(3, "icon_3.bmp");
            this.imageList1.Images.SetKeyName(4, "icon_4.bmp");
            this.imageList1.Images.SetKeyName(5, "icon_5.bmp");
            this.imageList1.Images.SetKeyName(6, "icon_6.bmp");
            this.imageList1.Images.SetKeyName(7, "icon_7.bmp");
            this.imageList1.Images.SetKeyName(8, "icon8.bmp");
            // 
            // tabUsrmenu
            // 
            this.tabUsrmenu.AutoScroll = true;
            this.tabUsrmenu.Controls.Add(this.splitContainer2);
            this.tabUsrmenu.Location = new System.Drawing.Point(4, 4);
            this.tabUsrmenu.Margin = new System.Windows.Forms.Padding(0);
            this.tabUsrmenu.Name = "tabUsrmenu";
            this.tabUsrmenu.Size = new System.Drawing.Size(188, 401);
            this.tabUsrmenu.TabIndex = 1;
            this.tabUsrmenu.Text = "自定义菜单";
            this.tabUsrmenu.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.menu_title_usr);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tree_usr);
            this.splitContainer2.Size = new System.Drawing.Size(188, 401);
            this.splitContainer2.SplitterDistance = 25;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 2;
            this.splitContainer2.SizeChanged += new System.EventHandler(this.splitContainer2_SizeChanged);
            // 
            // menu_title_usr
            // 
            this.menu_title_usr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menu_title_usr.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.menu_title_usr.ForeColor = System.Drawing.SystemColors.MenuText;
            this.menu_title_usr.Image = global::Glass.Properties.Resources.icon_7;
            this.menu_title_usr.Location = new System.Drawing.Point(0, 0);
            this.menu_title_usr.Margin = new System.Windows.Forms.Padding(0);
            this.menu_title_usr.Name = "menu_title_usr";
            this.menu_title_usr.Size = new System.Drawing.Size(188, 25);
            this.menu_title_usr.TabIndex = 0;
            this.menu_title_usr.Text = "交易终端";
            this.menu_title_usr.Click += new System.EventHandler(this.menu_title_usr_Click);
            // 
            // tree_usr
            // 
            this.tree_usr.BackColor = System.Drawing.Color.White;
            this.tree_usr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tree_usr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_usr.ImageIndex = 0;
            this.tree_usr.ImageList = this.imageList1;
            this.tree_usr.ItemHeight = 18;
            this.tree_usr.Location = new System.Drawing.Point(0, 0);
            this.tree_usr.Margin = new System.Windows.Forms.Padding(0);
            this.tree_usr.Name = "tree_usr";
            this.tree_usr.SelectedImageIndex = 0;
            this.tree_usr.Size = new System.Drawing.Size(188, 375);
            this.tree_usr.TabIndex = 0;
            this.tree_usr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tree_usr_MouseDown);
            // 
            // MenuCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tabCtrl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuCtrl";
            this.Size = new System.Drawing.Size(196, 427);
            this.tabCtrl.ResumeLayout(false);
            this.tabAllmenu.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabUsrmenu.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabCtrl;
        private System.Windows.Forms.TabPage tabAllmenu;
        private System.Windows.Forms.TabPage tabUsrmenu;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private menLabel menu_title_all;
        private System.Windows.Forms.TreeView tree_all;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private menLabel menu_title_usr;
        private System.Windows.Forms.TreeView tree_usr;
        private System.Windows.Forms.ImageList imageList1;
    }
}
