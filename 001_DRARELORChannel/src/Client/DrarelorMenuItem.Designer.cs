namespace DRARELOR.Channel.Client
{
    partial class DrarelorMenuItem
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
            this.components = new System.ComponentModel.Container();
            this.menuname = new System.Windows.Forms.Label();
            this.pbox = new System.Windows.Forms.PictureBox();
            this.tip_menu = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbox)).BeginInit();
            this.SuspendLayout();
            // 
            // menuname
            // 
            this.menuname.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.menuname.AutoSize = true;
            this.menuname.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.menuname.ForeColor = System.Drawing.Color.White;
            this.menuname.Location = new System.Drawing.Point(32, 56);
            this.menuname.Margin = new System.Windows.Forms.Padding(0);
            this.menuname.Name = "menuname";
            this.menuname.Size = new System.Drawing.Size(37, 19);
            this.menuname.TabIndex = 1;
            this.menuname.Text = "主页";
            this.menuname.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbox
            // 
            this.pbox.Image = global::DRARELOR.Channel.Client.Properties.Resources.ffix_hover;
            this.pbox.Location = new System.Drawing.Point(38, 18);
            this.pbox.Name = "pbox";
            this.pbox.Size = new System.Drawing.Size(26, 26);
            this.pbox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbox.TabIndex = 0;
            this.pbox.TabStop = false;
            // 
            // tip_menu
            // 
            this.tip_menu.IsBalloon = true;
            this.tip_menu.ShowAlways = true;
            // 
            // DrarelorMenuItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(55, 100, 196);
            this.Controls.Add(this.menuname);
            this.Controls.Add(this.pbox);
            this.Name = "DrarelorMenuItem";
            this.Size = new System.Drawing.Size(100, 90);
            ((System.ComponentModel.ISupportInitialize)(this.pbox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pbox;
        private System.Windows.Forms.Label menuname;
        private System.Windows.Forms.ToolTip tip_menu;
    }
}
