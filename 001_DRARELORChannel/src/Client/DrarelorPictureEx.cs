/*
 * A picture box drawn over a rounded fill: each paint first fills a rounded rectangle with
 * FixColor, then lets the base class draw the image on top. SetWindowRegion clips the control
 * itself to a matching rounded shape and has to be called by the host, since OnResize does
 * nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRARELOR.Channel.Client
{
    public partial class DrarelorPictureEx : PictureBox
    {
        [Description("圆角填充色"), Category("自定义")]
        public Color FixColor { get; set; } = Color.White;


        /// <summary>
        /// Used as the width and height of each corner's arc box, so the visible corner radius is
        /// half of it: 30 gives 15-pixel corners.
        /// </summary>
        [Description("圆角半径"), Category("自定义")]
        public int Radius { get; set; } = 30;



        public DrarelorPictureEx()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Left empty without calling the base, so resizing neither raises the Resize event nor
        /// rebuilds the region.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
        }

        public void SetWindowRegion()
        {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, Width, Height);
            GetRoundedRectPath(rect, Radius);
            System.Drawing.Drawing2D.GraphicsPath FormPath;
            // For a 100 by 60 control with Radius 30, the arc boxes sit at X 0 and 69 and Y 0 and
            // 29, each 30 by 30.
            FormPath = DrawRoundRect(rect.X, rect.Y, rect.Width - 1, rect.Height - 1, Radius);
            Region = new Region(FormPath);
        }

        private System.Drawing.Drawing2D.GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddArc(arcRect, 180, 90);
            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);
            path.CloseFigure();
            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(ClientRectangle, e.Graphics, FixColor);
            // The base paints after the fill so the image lands above it.
            base.OnPaint(e);
        }



        /// <summary>
        /// The right edge is pulled in two pixels and the bottom one; the fill covers the whole
        /// control, whatever part of it a paint redraws.
        /// </summary>
        private void Draw(Rectangle rectangle, Graphics g, Color color)
        {
            int a = 2;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            using Brush brush = new SolidBrush(color);
            using System.Drawing.Drawing2D.GraphicsPath path = DrawRoundRect(rectangle.X, rectangle.Y, rectangle.Width - a, rectangle.Height - 1, Radius);
            g.FillPath(brush, path);
        }

        /// <summary>
        /// The right-hand arcs are placed at width - radius without adding x, so the shape comes
        /// out as intended only for x equal to zero, as both callers pass.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath DrawRoundRect(int x, int y, int width, int height, int radius)
        {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();

            gp.AddArc(x, y, radius, radius, 180, 90);
            gp.AddArc(width - radius, y, radius, radius, 270, 90);
            gp.AddArc(width - radius, height - radius, radius, radius, 0, 90);
            gp.AddArc(x, height - radius, radius, radius, 90, 90);
            gp.CloseAllFigures();
            return gp;
        }

    }
}
