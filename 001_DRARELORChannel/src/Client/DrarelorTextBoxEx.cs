/*
 * A TextBox that draws its own rounded border. After the base window procedure handles either of
 * the two listed messages, it paints a rounded outline onto the device context of the whole
 * window, in HotColor while focused and BorderColor otherwise, and clips the window to a matching
 * rounded region. When HotTrack is on, focus changes invalidate the box so the border is redrawn
 * in the right color.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DRARELOR.Channel.Client
{
    public partial class DrarelorTextBoxEx : TextBox
    {
        /// <summary>
        /// HotTrack only decides whether focus changes repaint; the pen color itself depends only
        /// on Focused.
        /// </summary>
        private bool _HotTrack = true;
        private System.Drawing.Color _BorderColor = System.Drawing.Color.Black;
        private System.Drawing.Color _HotColor = System.Drawing.Color.FromArgb(56, 125, 255);
        /// <summary>
        /// The size the window region was last built for.
        /// </summary>
        private System.Drawing.Size _RegionSize;

        [Category("行为")]
        [Description("获得或设置一个值，指示当前鼠标经过控件时控件边框是否发生变化。只在控件的BorderStyle为FixedString时有效")]
        [DefaultValue(true)]
        public bool HotTrack
        {
            get { return _HotTrack; }
            set
            {
                _HotTrack = value;
                this.Invalidate();
            }
        }

        [Category("外观")]
        [Description("获得或设置控件的边框颜色")]
        [DefaultValue(typeof(System.Drawing.Color), "Black")]
        public System.Drawing.Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                _BorderColor = value;
                this.Invalidate();
            }
        }

        [Category("外观")]
        [Description("获得或设置当鼠标经过时控件的边框颜色。只在控件的BorderStyle为FixedSing时有效")]
        [DefaultValue(typeof(System.Drawing.Color), "56, 125, 255")]
        public System.Drawing.Color HotColor
        {
            get { return _HotColor; }
            set
            {
                _HotColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// GetWindowDC covers the non-client area too, so the outline can be drawn over the frame
        /// that FixedSingle reserves; each DC obtained here is released with ReleaseDC.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        public DrarelorTextBoxEx()
        {
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Width = 200;
            this.Height = 30;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (_HotTrack)
                Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (_HotTrack)
                Invalidate();
            base.OnLostFocus(e);
        }

        protected override void WndProc(ref Message m)
        {


            // The base handles the message first, so the outline is drawn over whatever it
            // painted.
            base.WndProc(ref m);

            if (m.Msg == 0x000F || m.Msg == 0x0133)
            {
                IntPtr hDC = GetWindowDC(m.HWnd);


                // A zero DC means nothing can be drawn; the method returns without changing the
                // region or the message Result.
                if (hDC.ToInt32() == 0)
                {
                    return;
                }

                var pen = new System.Drawing.Pen(_BorderColor, 1);


                if (this.Focused == true)
                {
                    pen.Color = _HotColor;
                }


                System.Drawing.Graphics g = System.Drawing.Graphics.FromHdc(hDC);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;


                //绘制边框

                System.Drawing.Drawing2D.GraphicsPath FormPath;

                // The region uses size minus one and the drawn outline size minus two, so the
                // stroke falls inside the clipped area. Setting the region redraws the window, so
                // it is set only when the size has changed.
                if (_RegionSize != Size)
                {
                    _RegionSize = Size;
                    FormPath = DrawRoundRect(0, 0, Width - 1, Height - 1, 6);
                    this.Region = new System.Drawing.Region(FormPath);
                    FormPath.Dispose();
                }
                // The outline is rebuilt on every pass because focus may have changed its color. A
                // 200 by 30 box gets an outline of 198 by 28 inside a region of 199 by 29.
                FormPath = DrawRoundRect(0, 0, Width - 2, Height - 2, 6);


                g.DrawPath(pen, FormPath);

                FormPath.Dispose();
                g.Dispose();
                pen.Dispose();
                // Result is cleared and the DC released only after the graphics, path and pen
                // built on it are disposed.
                m.Result = IntPtr.Zero;
                ReleaseDC(m.HWnd, hDC);
            }

        }

        /// <summary>
        /// Radius is the size of each corner's arc box, so 6 gives 3-pixel corners; straight lines
        /// join the four arcs before the figure is closed.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath DrawRoundRect(int x, int y, int width, int height, int radius)
        {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();

            gp.AddArc(x, y, radius, radius, 180, 90);
            gp.AddLine(new System.Drawing.PointF(x + radius, y), new System.Drawing.PointF(x + width - radius, y));
            gp.AddArc(x + width - radius, y, radius, radius, 270, 90);
            gp.AddLine(new System.Drawing.PointF(x + width, y + radius), new System.Drawing.PointF(x + width, y + height - radius));
            gp.AddArc(x + width - radius, y + height - radius, radius, radius, 0, 90);
            gp.AddLine(new System.Drawing.PointF(x + width - radius, y + height), new System.Drawing.PointF(x + radius, y + height));
            gp.AddArc(x, y + height - radius, radius, radius, 90, 90);


            gp.AddLine(new System.Drawing.PointF(x, y + radius), new System.Drawing.PointF(x, y + height - radius));

            gp.CloseAllFigures();
            return gp;
        }
    }

}
