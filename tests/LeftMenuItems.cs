using System;
using System.Collections.Generic;
using System.Linq;
using DRARELOR.Channel.Client;

namespace DRARELOR.Channel.Tests
{
    /// <summary>The main window's left menu, driven as a click drives it.</summary>
    public static class LeftMenuItems
    {
        public static List<DrarelorMenuItem> All(FrmMain main) => main.LeftMenu.Controls.Find("DrarelorMenuItem", false).Cast<DrarelorMenuItem>().ToList();

        /// <summary>Clicks the screen's menu item and returns the form in tab 1 (still the old one when switching is refused).</summary>
        public static BaseForm Open(FrmMain main, String formName)
        {
            var item = All(main).First(e => e.FormName == formName);
            item.SetHighLight(item);
            return (BaseForm)main.Tabs.TabPages[1].Controls[0];
        }
    }
}
