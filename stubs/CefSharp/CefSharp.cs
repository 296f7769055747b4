// Stand-in for CefSharp's browser settings and JavaScript binding types (no browser here): only the
// members FrmHome uses. Nothing is rendered; the registered objects are kept so they can be called
// the way the page would call them.
using System.Collections.Generic;
using CefSharp.WinForms;

namespace CefSharp
{
    /// <summary>
    /// Global switches. Legacy binding exposes registered objects to the page as window.{name}.
    /// </summary>
    public static class CefSharpSettings
    {
        public static bool LegacyJavascriptBindingEnabled { get; set; }
    }

    /// <summary>
    /// Fonts the page would be rendered with.
    /// </summary>
    public class BrowserSettings
    {
        public string SerifFontFamily { get; set; }

        public string StandardFontFamily { get; set; }
    }

    /// <summary>
    /// How a bound object's member names are shown to the page.
    /// </summary>
    public class BindingOptions
    {
        public bool CamelCaseJavascriptNames { get; set; } = true;
    }

    /// <summary>
    /// The objects bound to the page, by the name the page sees them under.
    /// </summary>
    public class JavascriptObjectRepository
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            _objects[name] = objectToBind;
        }

        /// <summary>
        /// The object registered under <paramref name="name"/>, or null when there is none.
        /// </summary>
        public object Get(string name)
        {
            return _objects.TryGetValue(name, out var obj) ? obj : null;
        }
    }

    public static class WebBrowserExtensions
    {
        /// <summary>
        /// Opens the browser's developer tools. There is no browser engine here, so there is
        /// nothing to open.
        /// </summary>
        public static void ShowDevTools(this ChromiumWebBrowser browser)
        {
        }
    }
}
