/*
 * Shows a borderless modal dialog with a message and OK/Cancel buttons. ZShow creates the dialog,
 * shows it and disposes it, then returns the DialogResult that the button handlers set. In message
 * mode the Load handler hides Cancel and centres OK. Every paint clips the window to a rounded
 * closed curve. When DWM composition is on, WndProc has DWM extend the frame; when it is off,
 * CreateParams adds the class drop shadow instead. The form is dragged from the title strip
 * through the mouse-down handlers, and from its empty client area because WndProc reports client
 * hits as caption.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DRARELOR.Channel.Client.Properties;


namespace DRARELOR.Channel.Client.ChannelForm
{
    public class FrmMessageBox : Form
    {
        /// <summary>
        /// The parameterless form leaves IsMessage false, so it shows both buttons.
        /// </summary>
        public FrmMessageBox()
        {
            InitializeComponent();
        }
        public bool IsMessage { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// CreateParams sets this and WndProc reads it, so the DWM branch in WndProc depends on
        /// CreateParams having run first.
        /// </summary>
        private bool m_aeroEnabled;

        private const int CS_DROPSHADOW = 0x00020000;

        private const int WM_NCPAINT = 0x0085;

        private const int WM_ACTIVATEAPP = 0x001C;

        private const int WM_NCHITTEST = 0x84;

        private const int HTCLIENT = 0x1;

        private const int HTCAPTION = 0x2;

        private IContainer components;
        private Panel panel1;
        private Label label1;
        private PictureBox p_close;
        private DrarelorButtonEx btn_ok;
        private DrarelorButtonEx btn_cancel;
        private RichTextBox rtb_msg;

        /// <summary>
        /// 无边框窗体
        /// </summary>
        /// <param name="message">信息内容</param>
        /// <param name="isMessage">默认True:信息模式，False:确认窗口</param>
        public FrmMessageBox(string message, bool isMessage = true)
        {
            // Message and mode are stored before InitializeComponent and applied later, in
            // FrmMessageBox_Load.
            this.m_aeroEnabled = false;
            this.IsMessage = isMessage;
            this.Message = message;
            InitializeComponent();
        }

        /// <summary>
        /// The box is disposed as soon as ShowDialog returns. btn_ok yields OK, while btn_cancel
        /// and the close picture yield Cancel.
        /// </summary>
        public static DialogResult ZShow(string message, bool isMessage = true)
        {
            using var box = new FrmMessageBox(message, isMessage);
            return box.ShowDialog();
        }

        private void p_close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FrmMessageBox_Load(object sender, EventArgs e)
        {
            this.rtb_msg.Text = this.Message;
            // In message mode OK is centred horizontally and keeps its Y. For the 300-pixel width
            // and 120-pixel button, X = (300 - 120) / 2 = 90.
            if (this.IsMessage)
            {
                Point l = this.btn_ok.Location;
                l.X = (this.Width - this.btn_ok.Size.Width) / 2;
                this.btn_ok.Location = l;
                this.btn_cancel.Visible = false;
            }
        }



        protected override void OnPaint(PaintEventArgs e)
        {
            // The region is rebuilt on every paint, so the rounded outline follows the form's
            // current size.
            this.SetWindowRegion(this, 15, 0.15);
            base.OnPaint(e);
        }

        /// <summary>
        /// 绘制窗体圆角
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="cornerRatio"></param>
        /// <param name="tension"></param>
        private void SetWindowRegion(Control sender, int cornerRatio, double tension)
        {
            System.Drawing.Drawing2D.GraphicsPath FormPath;

            FormPath = new System.Drawing.Drawing2D.GraphicsPath();
            // Eight points sit a fraction in from each corner. For a 300 by 230 form with
            // cornerRatio 15, integer division gives 20 and 15, so the points include (0,15),
            // (20,0), (280,0) and (300,15). The closed curve through them at the given tension
            // rounds each corner.
            FormPath.AddClosedCurve(new Point[] { new Point(0, sender.Height / cornerRatio), new Point(sender.Width / cornerRatio, 0), new Point(sender.Width - sender.Width / cornerRatio, 0),
                    new Point(sender.Width, sender.Height / cornerRatio), new Point(sender.Width, sender.Height - sender.Height / cornerRatio),
                    new Point(sender.Width - sender.Width / cornerRatio, sender.Height), new Point(sender.Width / cornerRatio, sender.Height),
                    new Point( 0, sender.Height - sender.Height / cornerRatio) }, (float)tension);
            sender.Region = new System.Drawing.Region(FormPath);
            FormPath.Dispose();
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // A single left press releases the mouse capture and hands Windows a caption press
            // with HTCAPTION, so the borderless form can be dragged by its title strip.
            if (e.Clicks == 1 && e.Button == MouseButtons.Left)
            {
                FrmMessageBox.ReleaseCapture();
                FrmMessageBox.SendMessage(Handle, 0x00A1, HTCAPTION, 0);
            }
        }

        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            // Does the same drag as panel1_MouseDown, for presses that land on the title text.
            if (e.Clicks == 1 && e.Button == MouseButtons.Left)
            {
                FrmMessageBox.ReleaseCapture();
                FrmMessageBox.SendMessage(Handle, 0x00A1, HTCAPTION, 0);
            }
        }

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
            int nLeftRect,     // x-coordinate of upper-left corner
            int nTopRect,      // y-coordinate of upper-left corner
            int nRightRect,    // x-coordinate of lower-right corner
            int nBottomRect,   // y-coordinate of lower-right corner
            int nWidthEllipse, // width of ellipse
            int nHeightEllipse // height of ellipse
        );

        [DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd,
            ref MARGINS pMarInset);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr,
                    ref int attrValue, int attrSize);

        [DllImport("dwmapi.dll")]
        public static extern int DwmIsCompositionEnabled(ref int pfEnabled);

        /// <summary>
        /// Fields are in the order left, right, top, bottom and are passed by ref to
        /// DwmExtendFrameIntoClientArea.
        /// </summary>
        public struct MARGINS
        {
            public int leftWidth;
            public int rightWidth;
            public int topHeight;
            public int bottomHeight;
        }

        #region "方法：修改窗体阴影"

        /// <summary>
        /// Read when the window handle is created, so composition is checked here. Without
        /// composition the window class gets the system drop shadow.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                m_aeroEnabled = CheckAeroEnabled();

                CreateParams cp = base.CreateParams;
                if (!m_aeroEnabled)
                    cp.ClassStyle |= CS_DROPSHADOW;

                return cp;
            }
        }

        private bool CheckAeroEnabled()
        {
            // Before major version 6 the answer is false without calling DWM. After the call, a
            // value of 1 means composition is enabled.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                int enabled = 0;
                DwmIsCompositionEnabled(ref enabled);
                return enabled == 1;
            }
            return false;
        }

        protected override void WndProc(ref Message m)
        {

            // With composition on, each non-client paint re-applies the DWM window attribute and
            // extends the frame one pixel into the client area on every side.
            if (m.Msg == WM_NCPAINT && m_aeroEnabled)
            {
                var v = 2;
                DwmSetWindowAttribute(this.Handle, 2, ref v, 4);
                MARGINS margins = new MARGINS()
                {
                    bottomHeight = 1,
                    leftWidth = 1,
                    rightWidth = 1,
                    topHeight = 1
                };
                DwmExtendFrameIntoClientArea(this.Handle, ref margins);

            }
            base.WndProc(ref m);
            // After default hit-testing, a hit on the form's own client area is reported as
            // caption, so dragging an empty part of the form moves it. Child controls do their own
            // hit tests and still take clicks.
            if (m.Msg == WM_NCHITTEST && (int)m.Result == HTCLIENT)
                m.Result = (IntPtr)HTCAPTION;
        }
        #endregion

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
            this.panel1 = new Panel();
            this.p_close = new PictureBox();
            this.label1 = new Label();
            this.rtb_msg = new RichTextBox();
            this.btn_cancel = new DrarelorButtonEx();
            this.btn_ok = new DrarelorButtonEx();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.p_close)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(237, 240, 247);
            this.panel1.Controls.Add(this.p_close);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(300, 40);
            this.panel1.TabIndex = 0;
            this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            // 
            // p_close
            // 
            this.p_close.Image = Resources.mclose;
            this.p_close.Location = new Point(265, 5);
            this.p_close.Name = "p_close";
            this.p_close.Size = new Size(29, 29);
            this.p_close.SizeMode = PictureBoxSizeMode.CenterImage;
            this.p_close.TabIndex = 1;
            this.p_close.TabStop = false;
            this.p_close.Visible = false;
            this.p_close.Click += new EventHandler(this.p_close_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = Color.FromArgb(68, 68, 68);
            this.label1.Location = new Point(117, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "提示信息";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.label1.MouseDown += new MouseEventHandler(this.label1_MouseDown);
            // 
            // rtb_msg
            // 
            this.rtb_msg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rtb_msg.BackColor = Color.White;
            this.rtb_msg.BorderStyle = BorderStyle.None;
            this.rtb_msg.Location = new Point(31, 70);
            this.rtb_msg.Name = "rtb_msg";
            this.rtb_msg.ScrollBars = RichTextBoxScrollBars.None;
            this.rtb_msg.Size = new Size(240, 79);
            this.rtb_msg.TabIndex = 2;
            this.rtb_msg.Text = "提示信息";
            // 
            // btn_cancel
            // 
            this.btn_cancel.BorderColor = Color.Black;
            this.btn_cancel.BorderWidth = 3;
            this.btn_cancel.EnterBackColor = Color.FromArgb(42, 144, 255);
            this.btn_cancel.EnterForeColor = Color.White;
            this.btn_cancel.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.btn_cancel.FlatAppearance.BorderSize = 0;
            this.btn_cancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btn_cancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btn_cancel.FlatStyle = FlatStyle.Flat;
            this.btn_cancel.HoverBackColor = Color.FromArgb(42, 144, 255);
            this.btn_cancel.HoverForeColor = Color.White;
            this.btn_cancel.IsBorderSolid = false;
            this.btn_cancel.Location = new Point(168, 164);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.PressBackColor = Color.LightBlue;
            this.btn_cancel.PressForeColor = Color.White;
            this.btn_cancel.Radius = 10;
            this.btn_cancel.Size = new Size(120, 40);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.BorderColor = Color.Black;
            this.btn_ok.BorderWidth = 3;
            this.btn_ok.EnterBackColor = Color.FromArgb(42, 144, 255);
            this.btn_ok.EnterForeColor = Color.White;
            this.btn_ok.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.btn_ok.FlatAppearance.BorderSize = 0;
            this.btn_ok.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btn_ok.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btn_ok.FlatStyle = FlatStyle.Flat;
            this.btn_ok.HoverBackColor = Color.FromArgb(42, 144, 255);
            this.btn_ok.HoverForeColor = Color.White;
            this.btn_ok.IsBorderSolid = false;
            this.btn_ok.Location = new Point(20, 164);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.PressBackColor = Color.LightBlue;
            this.btn_ok.PressForeColor = Color.White;
            this.btn_ok.Radius = 10;
            this.btn_ok.Size = new Size(120, 40);
            this.btn_ok.TabIndex = 1;
            this.btn_ok.Text = "确认";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new EventHandler(this.btn_ok_Click);
            // 
            // FrmMessageBox
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.White;
            this.ClientSize = new Size(300, 230);
            this.ControlBox = false;
            this.Controls.Add(this.rtb_msg);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMessageBox";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FrmMessageBox";
            this.Load += new EventHandler(this.FrmMessageBox_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.p_close)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
