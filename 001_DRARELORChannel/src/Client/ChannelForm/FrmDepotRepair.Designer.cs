using System.Drawing;
using System.Windows.Forms;
using DRARELOR.Channel.Client;

namespace DRARELOR.Channel.Client.ChannelForm
{
    partial class FrmDepotRepair
    {
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Panel panel4;
        private DataGridView dgv_table;
        private Timer t_refreshdgv;
        private ToolTip tip_order;
        private ToolTip tip_btn;
        private Panel panel2;
        private Label lblUnUpload;
        private Label lblTotaled;
        private Label lblScanned;
        private DrarelorButtonEx btn_process;
        private Label lab_scanman;
        private Label label3;
        private Label lab_sitename;
        private Label label1;
        private DrarelorTextBoxEx tb_order;
        private Label label4;
        private Label lab_error;
        private CheckBox cb_auto;
        private Label lab_optcategory;
        private Label label2;
        private DataGridViewTextBoxColumn RfidCode;
        private DataGridViewTextBoxColumn AntNumber;
        private DataGridViewTextBoxColumn DeliveryOrder;
        private DataGridViewTextBoxColumn ScanTime;
        private DataGridViewTextBoxColumn Status;
        private DataGridViewTextBoxColumn Remark;
        private Panel panel3;
        private TextBox tb_line;
        private Label lab_total;
        private Label lab_linksite;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rfidStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.tb_line = new TextBox();
            this.lab_total = new Label();
            this.lab_linksite = new Label();
            this.lab_error = new Label();
            this.label13 = new Label();
            this.label14 = new Label();
            this.label15 = new Label();
            this.label16 = new Label();
            this.lblUnUpload = new Label();
            this.lblTotaled = new Label();
            this.label17 = new Label();
            this.lblScanned = new Label();
            this.panel4 = new Panel();
            this.dgv_table = new DataGridView();
            this.RfidCode = new DataGridViewTextBoxColumn();
            this.AntNumber = new DataGridViewTextBoxColumn();
            this.DeliveryOrder = new DataGridViewTextBoxColumn();
            this.ScanTime = new DataGridViewTextBoxColumn();
            this.Status = new DataGridViewTextBoxColumn();
            this.Remark = new DataGridViewTextBoxColumn();
            this.panel2 = new Panel();
            this.lab_optcategory = new Label();
            this.label2 = new Label();
            this.cb_auto = new CheckBox();
            this.tb_order = new DrarelorTextBoxEx();
            this.label4 = new Label();
            this.btn_process = new DrarelorButtonEx();
            this.lab_scanman = new Label();
            this.label3 = new Label();
            this.lab_sitename = new Label();
            this.label1 = new Label();
            this.t_refreshdgv = new Timer(this.components);
            this.tip_order = new ToolTip(this.components);
            this.tip_btn = new ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_table)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new Point(10, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1350, 729);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // panel3
            // 
            this.panel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel3.Controls.Add(this.tb_line);
            this.panel3.Controls.Add(this.lab_total);
            this.panel3.Controls.Add(this.lab_linksite);
            this.panel3.Controls.Add(this.lab_error);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.label16);
            this.panel3.Controls.Add(this.lblUnUpload);
            this.panel3.Controls.Add(this.lblTotaled);
            this.panel3.Controls.Add(this.label17);
            this.panel3.Controls.Add(this.lblScanned);
            this.panel3.Location = new Point(20, 10);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1310, 50);
            this.panel3.TabIndex = 36;
            // 
            // tb_line
            // 
            this.tb_line.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tb_line.BackColor = Color.FromArgb(238, 238, 238);
            this.tb_line.BorderStyle = BorderStyle.None;
            this.tb_line.ForeColor = Color.FromArgb(238, 238, 238);
            this.tb_line.Location = new Point(0, 49);
            this.tb_line.Multiline = true;
            this.tb_line.Name = "tb_line";
            this.tb_line.Size = new Size(1310, 1);
            this.tb_line.TabIndex = 10;
            // 
            // lab_total
            // 
            this.lab_total.AutoSize = true;
            this.lab_total.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            this.lab_total.ForeColor = Color.FromArgb(64, 64, 64);
            this.lab_total.Location = new Point(364, 14);
            this.lab_total.Name = "lab_total";
            this.lab_total.Size = new Size(23, 25);
            this.lab_total.TabIndex = 2;
            this.lab_total.Text = "0";
            // 
            // lab_linksite
            // 
            this.lab_linksite.AutoSize = true;
            this.lab_linksite.Font = new Font("微软雅黑", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lab_linksite.ForeColor = Color.Black;
            this.lab_linksite.Location = new Point(80, 16);
            this.lab_linksite.Name = "lab_linksite";
            this.lab_linksite.Size = new Size(58, 22);
            this.lab_linksite.TabIndex = 1;
            this.lab_linksite.Text = "未设置";
            // 
            // lab_error
            // 
            this.lab_error.AutoSize = true;
            this.lab_error.Font = new Font("微软雅黑", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lab_error.ForeColor = Color.Red;
            this.lab_error.Location = new Point(907, 14);
            this.lab_error.Name = "lab_error";
            this.lab_error.Size = new Size(0, 22);
            this.lab_error.TabIndex = 28;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label13.ForeColor = Color.FromArgb(255, 93, 93);
            this.label13.Location = new Point(601, 15);
            this.label13.Name = "label13";
            this.label13.Size = new Size(58, 21);
            this.label13.TabIndex = 0;
            this.label13.Text = "未传：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label14.ForeColor = Color.FromArgb(42, 144, 255);
            this.label14.Location = new Point(754, 15);
            this.label14.Name = "label14";
            this.label14.Size = new Size(58, 21);
            this.label14.TabIndex = 0;
            this.label14.Text = "总数：";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label15.ForeColor = Color.FromArgb(0, 192, 0);
            this.label15.Location = new Point(448, 15);
            this.label15.Name = "label15";
            this.label15.Size = new Size(58, 21);
            this.label15.TabIndex = 0;
            this.label15.Text = "已扫：";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label16.Location = new Point(285, 15);
            this.label16.Name = "label16";
            this.label16.Size = new Size(74, 21);
            this.label16.TabIndex = 0;
            this.label16.Text = "交货量：";
            // 
            // lblUnUpload
            // 
            this.lblUnUpload.AutoSize = true;
            this.lblUnUpload.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            this.lblUnUpload.ForeColor = Color.FromArgb(255, 93, 93);
            this.lblUnUpload.Location = new Point(664, 14);
            this.lblUnUpload.Name = "lblUnUpload";
            this.lblUnUpload.Size = new Size(23, 25);
            this.lblUnUpload.TabIndex = 11;
            this.lblUnUpload.Text = "0";
            // 
            // lblTotaled
            // 
            this.lblTotaled.AutoSize = true;
            this.lblTotaled.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            this.lblTotaled.ForeColor = Color.FromArgb(42, 144, 255);
            this.lblTotaled.Location = new Point(817, 14);
            this.lblTotaled.Name = "lblTotaled";
            this.lblTotaled.Size = new Size(23, 25);
            this.lblTotaled.TabIndex = 12;
            this.lblTotaled.Text = "0";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label17.Location = new Point(20, 15);
            this.label17.Name = "label17";
            this.label17.Size = new Size(74, 21);
            this.label17.TabIndex = 0;
            this.label17.Text = "下一站：";
            // 
            // lblScanned
            // 
            this.lblScanned.AutoSize = true;
            this.lblScanned.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            this.lblScanned.ForeColor = Color.FromArgb(2, 217, 44);
            this.lblScanned.Location = new Point(511, 14);
            this.lblScanned.Name = "lblScanned";
            this.lblScanned.Size = new Size(23, 25);
            this.lblScanned.TabIndex = 13;
            this.lblScanned.Text = "0";
            // 
            // panel4
            // 
            this.panel4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel4.Controls.Add(this.dgv_table);
            this.panel4.Location = new Point(20, 178);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(1310, 533);
            this.panel4.TabIndex = 2;
            // 
            // dgv_table
            // 
            this.dgv_table.AllowUserToAddRows = false;
            this.dgv_table.AllowUserToDeleteRows = false;
            this.dgv_table.AllowUserToResizeColumns = false;
            this.dgv_table.AllowUserToResizeRows = false;
            this.dgv_table.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_table.BackgroundColor = Color.White;
            this.dgv_table.BorderStyle = BorderStyle.None;
            this.dgv_table.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.dgv_table.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = Color.FromArgb(249, 249, 251);
            headerStyle.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dgv_table.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dgv_table.ColumnHeadersHeight = 40;
            this.dgv_table.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_table.Columns.AddRange(new DataGridViewColumn[] {
            this.RfidCode,
            this.AntNumber,
            this.DeliveryOrder,
            this.ScanTime,
            this.Status,
            this.Remark});
            this.dgv_table.Dock = DockStyle.Fill;
            this.dgv_table.EnableHeadersVisualStyles = false;
            this.dgv_table.GridColor = SystemColors.ControlLight;
            this.dgv_table.Location = new Point(0, 0);
            this.dgv_table.MultiSelect = false;
            this.dgv_table.Name = "dgv_table";
            this.dgv_table.ReadOnly = true;
            this.dgv_table.RowHeadersVisible = false;
            this.dgv_table.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_table.RowTemplate.Height = 23;
            this.dgv_table.ScrollBars = ScrollBars.Vertical;
            this.dgv_table.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_table.Size = new Size(1310, 533);
            this.dgv_table.TabIndex = 1;
            // 
            // RfidCode
            // 
            this.RfidCode.DataPropertyName = "RfidCode";
            rfidStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.RfidCode.DefaultCellStyle = rfidStyle;
            this.RfidCode.HeaderText = "RFID编号";
            this.RfidCode.Name = "RfidCode";
            this.RfidCode.ReadOnly = true;
            this.RfidCode.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // AntNumber
            // 
            this.AntNumber.DataPropertyName = "AntNumber";
            this.AntNumber.HeaderText = "天线";
            this.AntNumber.Name = "AntNumber";
            this.AntNumber.ReadOnly = true;
            this.AntNumber.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // DeliveryOrder
            // 
            this.DeliveryOrder.DataPropertyName = "DeliveryOrder";
            this.DeliveryOrder.HeaderText = "交货单";
            this.DeliveryOrder.Name = "DeliveryOrder";
            this.DeliveryOrder.ReadOnly = true;
            this.DeliveryOrder.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ScanTime
            // 
            this.ScanTime.DataPropertyName = "ScanTime";
            this.ScanTime.HeaderText = "扫描时间";
            this.ScanTime.Name = "ScanTime";
            this.ScanTime.ReadOnly = true;
            this.ScanTime.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Status
            // 
            this.Status.DataPropertyName = "Status";
            this.Status.HeaderText = "上传状态";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Remark
            // 
            this.Remark.DataPropertyName = "Remark";
            this.Remark.HeaderText = "备注";
            this.Remark.Name = "Remark";
            this.Remark.ReadOnly = true;
            this.Remark.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.Controls.Add(this.lab_optcategory);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.cb_auto);
            this.panel2.Controls.Add(this.tb_order);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.btn_process);
            this.panel2.Controls.Add(this.lab_scanman);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.lab_sitename);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new Point(20, 59);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1310, 120);
            this.panel2.TabIndex = 2;
            // 
            // lab_optcategory
            // 
            this.lab_optcategory.AutoSize = true;
            this.lab_optcategory.Font = new Font("微软雅黑", 12F);
            this.lab_optcategory.ForeColor = Color.FromArgb(153, 153, 153);
            this.lab_optcategory.Location = new Point(358, 76);
            this.lab_optcategory.Name = "lab_optcategory";
            this.lab_optcategory.Size = new Size(58, 21);
            this.lab_optcategory.TabIndex = 35;
            this.lab_optcategory.Text = "未设置";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new Point(269, 76);
            this.label2.Name = "label2";
            this.label2.Size = new Size(90, 21);
            this.label2.TabIndex = 34;
            this.label2.Text = "操作类型：";
            // 
            // cb_auto
            // 
            this.cb_auto.AutoSize = true;
            this.cb_auto.Location = new Point(605, 24);
            this.cb_auto.Name = "cb_auto";
            this.cb_auto.Size = new Size(98, 24);
            this.cb_auto.TabIndex = 31;
            this.cb_auto.Text = "校验自启动";
            this.cb_auto.UseVisualStyleBackColor = true;
            // 
            // tb_order
            // 
            this.tb_order.BorderColor = Color.FromArgb(153, 153, 153);
            this.tb_order.BorderStyle = BorderStyle.FixedSingle;
            this.tb_order.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tb_order.HotColor = Color.FromArgb(56, 125, 255);
            this.tb_order.Location = new Point(361, 22);
            this.tb_order.Name = "tb_order";
            this.tb_order.Size = new Size(202, 29);
            this.tb_order.TabIndex = 27;
            this.tb_order.KeyPress += new KeyPressEventHandler(this.tb_order_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new Point(285, 26);
            this.label4.Name = "label4";
            this.label4.Size = new Size(74, 21);
            this.label4.TabIndex = 26;
            this.label4.Text = "交货单：";
            // 
            // btn_process
            // 
            this.btn_process.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_process.BorderColor = Color.Black;
            this.btn_process.BorderWidth = 3;
            this.btn_process.Enabled = false;
            this.btn_process.EnterBackColor = Color.FromArgb(42, 144, 255);
            this.btn_process.EnterForeColor = Color.White;
            this.btn_process.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.btn_process.FlatAppearance.BorderSize = 0;
            this.btn_process.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btn_process.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btn_process.FlatStyle = FlatStyle.Flat;
            this.btn_process.Font = new Font("微软雅黑", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.btn_process.HoverBackColor = Color.FromArgb(42, 144, 255);
            this.btn_process.HoverForeColor = Color.White;
            this.btn_process.IsBorderSolid = false;
            this.btn_process.Location = new Point(1194, 38);
            this.btn_process.Name = "btn_process";
            this.btn_process.PressBackColor = Color.LightBlue;
            this.btn_process.PressForeColor = Color.White;
            this.btn_process.Radius = 10;
            this.btn_process.Size = new Size(100, 40);
            this.btn_process.TabIndex = 16;
            this.btn_process.Text = "开始";
            this.btn_process.UseVisualStyleBackColor = true;
            this.btn_process.Click += new System.EventHandler(this.btn_process_Click);
            // 
            // lab_scanman
            // 
            this.lab_scanman.AutoSize = true;
            this.lab_scanman.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lab_scanman.ForeColor = Color.FromArgb(153, 153, 153);
            this.lab_scanman.Location = new Point(92, 76);
            this.lab_scanman.Name = "lab_scanman";
            this.lab_scanman.Size = new Size(58, 21);
            this.lab_scanman.TabIndex = 11;
            this.lab_scanman.Text = "未设置";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new Point(20, 76);
            this.label3.Name = "label3";
            this.label3.Size = new Size(74, 21);
            this.label3.TabIndex = 12;
            this.label3.Text = "扫描人：";
            // 
            // lab_sitename
            // 
            this.lab_sitename.AutoSize = true;
            this.lab_sitename.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lab_sitename.ForeColor = Color.FromArgb(153, 153, 153);
            this.lab_sitename.Location = new Point(92, 26);
            this.lab_sitename.Name = "lab_sitename";
            this.lab_sitename.Size = new Size(58, 21);
            this.lab_sitename.TabIndex = 13;
            this.lab_sitename.Text = "未设置";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(4, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(90, 21);
            this.label1.TabIndex = 14;
            this.label1.Text = "扫描网点：";
            // 
            // t_refreshdgv
            // 
            this.t_refreshdgv.Interval = 1000;
            this.t_refreshdgv.Tick += new System.EventHandler(this.t_refreshdgv_Tick);
            // 
            // tip_order
            // 
            this.tip_order.IsBalloon = true;
            this.tip_order.ShowAlways = true;
            // 
            // tip_btn
            // 
            this.tip_btn.IsBalloon = true;
            this.tip_btn.ShowAlways = true;
            // 
            // FrmDepotRepair
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(1370, 749);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDepotRepair";
            this.Text = "FrmDepotRepair";
            this.Load += new System.EventHandler(this.FrmDepotRepair_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_table)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
