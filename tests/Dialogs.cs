using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRARELOR.Channel.Client.ChannelForm;

namespace DRARELOR.Channel.Tests
{
    /// <summary>Answers every FrmMessageBox that opens, from a WinForms timer, and keeps its text.</summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 50 };

        public List<String> Texts { get; } = new List<String>();

        public Dialogs()
        {
            _timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.OfType<FrmMessageBox>().Where(f => f.Visible).ToArray())
                {
                    Texts.Add(box.Controls.Find("rtb_msg", true)[0].Text);
                    ((Button)box.Controls.Find("btn_ok", true)[0]).PerformClick();
                }
            };
            _timer.Start();
        }

        /// <summary>Runs the message loop until the condition holds or the time is up.</summary>
        public static Boolean Pump(Func<Boolean> until, Int32 ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return until();
        }

        public void Dispose() => _timer.Dispose();
    }
}
