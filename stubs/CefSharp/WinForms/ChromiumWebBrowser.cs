// Stand-in for CefSharp's WinForms ChromiumWebBrowser (no browser engine here): a plain control that
// shows the address it was asked to load and keeps the objects bound to the page.
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        private readonly Label _address = new Label { Dock = DockStyle.Fill, AutoSize = false };

        public ChromiumWebBrowser() : this("")
        {
        }

        public ChromiumWebBrowser(string address)
        {
            Controls.Add(_address);
            Load(address);
        }

        public bool ActivateBrowserOnCreation { get; set; }

        public BrowserSettings BrowserSettings { get; set; }

        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        /// <summary>
        /// The address last asked for.
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// Remembers the address and shows it; no page is fetched or rendered.
        /// </summary>
        public void Load(string url)
        {
            Address = url;
            Text = url;
            _address.Text = url;
        }
    }
}
