/*
 * A clickable check box built from one panel whose background image switches between the check and
 * uncheck resources. A mouse press on the panel or on the control itself flips Checked, and a real
 * change of value swaps the image and raises CheckedChangeEvent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DRARELOR.Channel.Client
{
    [DefaultEvent("CheckedChangeEvent")]
    public partial class DrarelorCheckBoxEx : UserControl
    {
        private bool _checked = false;


        [Description("选中改变事件"), Category("自定义")]
        public event EventHandler CheckedChangeEvent;

        [Description("是否选中"), Category("自定义")]
        public bool Checked
        {
            // Reading Checked also resets the panel image to match the stored value, so every read
            // repaints the shown state.
            get
            {
                if (_checked)
                {
                    panel1.BackgroundImage = Properties.Resources.check;
                }
                else
                {
                    panel1.BackgroundImage = Properties.Resources.uncheck;
                }
                return _checked;
            }
            set
            {
                // Setting the same value again does nothing, so the event fires only on a real
                // change; it is raised with null event arguments.
                if (_checked != value)
                {
                    _checked = value;
                    if (_checked)
                    {
                        panel1.BackgroundImage = Properties.Resources.check;
                    }
                    else
                    {
                        panel1.BackgroundImage = Properties.Resources.uncheck;
                    }
                    CheckedChangeEvent?.Invoke(this, null);
                }
            }
        }
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                // Only enabling refreshes the image; disabling leaves the current one in place.
                if (value)
                {
                    if (_checked)
                    {
                        panel1.BackgroundImage = Properties.Resources.check;
                    }
                    else
                    {
                        panel1.BackgroundImage = Properties.Resources.uncheck;
                    }
                }
            }

        }
        public DrarelorCheckBoxEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and negates Checked through the property, so the setter swaps the image and raises
        /// the event.
        /// </summary>
        private void CheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            Checked = !Checked;
        }
    }
}
