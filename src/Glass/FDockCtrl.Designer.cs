namespace Glass
{
    partial class FDockCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dockLabel1 = new dockLabel();
            this.menuCtrl1 = new MenuCtrl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dockLabel1);
            this.splitContainer1.Panel1MinSize = 20;
            this.splitContainer1.Panel2.Controls.Add(this.menuCtrl1);
            this.splitContainer1.Size = new System.Drawing.Size(185, 481);
            this.splitContainer1.SplitterDistance = 20;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // dockLabel1
            // 
            this.dockLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockLabel1.Location = new System.Drawing.Point(0, 0);
            this.dockLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.dockLabel1.Name = "dockLabel1";
            this.dockLabel1.Size = new System.Drawing.Size(185, 20);
            this.dockLabel1.TabIndex = 0;
            this.dockLabel1.Text = "系统菜单";
            this.dockLabel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dockLabel1_MouseClick);
            // 
            // menuCtrl1
            // 
            this.menuCtrl1.BackColor = System.Drawing.SystemColors.Control;
            this.menuCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuCtrl1.Location = new System.Drawing.Point(0, 0);
            this.menuCtrl1.Margin = new System.Windows.Forms.Padding(0);
            this.menuCtrl1.Name = "menuCtrl1";
            this.menuCtrl1.Size = new System.Drawing.Size(185, 460);
            this.menuCtrl1.TabIndex = 0;
            // 
            // FDockCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FDockCtrl";
            this.Size = new System.Drawing.Size(185, 481);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FDockCtrl_MouseClick);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private dockLabel dockLabel1;
        private MenuCtrl menuCtrl1;
    }
}
