/*
 * A left-menu entry with an icon and title that opens its form in a shared TabControl when
 * clicked. OnLoad loads the icon from the Resources folder beside the executable, centers the icon
 * and label, and routes clicks on the item, icon and label to SetHighLight. SetHighLight refuses
 * while the form held in the TabControl's Tag reports data not yet uploaded, then lets SetTab
 * close the open form and open or select this one. Only when SetTab returns true does the
 * previously selected sibling reset and this item highlight.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NewLife;
using DRARELOR.Channel.Client.ChannelForm;
using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Models;
using IUserService = DRARELOR.Channel.Client.Services.IUserService;

namespace DRARELOR.Channel.Client
{
    public partial class DrarelorMenuItem : UserControl
    {
        public string Title { get; set; }
        public string PicName { get; set; }
        public string HoverPicName { get; set; }
        public string FormName { get; set; }
        public bool Selected { get; set; }
        public TabControl tcontrol { get; set; }
        public string Tips { get; set; }
        public IServiceFactory Factory { get; set; }
        public IUserService User { get; set; }
        public IDataBaseService DBServer { get; set; }
        public IChannelService Channel { get; set; }
        public DRARELOR.Channel.Services.IDeviceService Device { get; set; }
        /// <summary>
        /// Same Resources folder that OnLoad builds for itself; Highlight and Reset read both icons
        /// from here.
        /// </summary>
        private string CurrentPath { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");



        public DrarelorMenuItem()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Opens a trace span named after Title, or FormName when Title is null; the using
            // disposes it when OnLoad ends, and with no tracer instance it stays null.
            using var span = NewLife.Log.DefaultTracer.Instance?.NewSpan("menu:" + (Title ?? FormName));
            base.OnLoad(e);
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
            this.pbox.Image = Image.FromFile(Path.Combine(path, this.PicName));

            this.pbox.Click += Item_Click;

            // Horizontal centering: in a 100-pixel-wide item the 26-pixel icon goes to X = (100 -
            // 26) / 2 = 37.
            var p = pbox.Location;
            p.X = (this.Width - pbox.Width) / 2;
            this.pbox.Location = p;

            this.Click += Item_Click;

            this.menuname.Text = Title;
            menuname.Click += Item_Click;

            if (!Tips.IsNullOrEmpty())
            {
                // Controls.Owner is this item, so the tip shows over the background, the icon and
                // the label alike.
                this.tip_menu.SetToolTip(Controls.Owner, Tips);
                this.tip_menu.SetToolTip(pbox, Tips);
                this.tip_menu.SetToolTip(menuname, Tips);
            }


            // The label is centered after its text is set, since AutoSize has by then resized it
            // to fit Title.
            var p2 = menuname.Location;
            p2.X = (this.Width - menuname.Width) / 2;
            menuname.Location = p2;
        }

        private void Item_Click(object sender, EventArgs e)
        {
            SetHighLight(sender);
        }

        /// <summary>
        /// 设置菜单项高亮
        /// </summary>
        /// <param name="sender"></param>
        public void SetHighLight(object sender)
        {
            // CheckTab asks the form in tcontrol.Tag for its count of records not yet uploaded;
            // any count above zero blocks the switch.
            if (!CheckTab())
            {
                ChannelForm.FrmMessageBox.ZShow("当前窗体有数据未上传,暂时无法关闭当前窗体");

                return;
            }

            // The selected sibling is found by control name, so every item must keep the name
            // "DrarelorMenuItem" and sit directly in the same parent.
            DrarelorMenuItem item = null;
            if (sender is DrarelorMenuItem menu)
            {
                item = menu.Parent.Controls.Find("DrarelorMenuItem", false).Where(e => (e as DrarelorMenuItem).Selected)
                    .FirstOrDefault() as DrarelorMenuItem;
            }
            else
            {
                // A click on the icon or label arrives with that child as sender, so the item is
                // its parent; the selected sibling is looked up only when that item sits in a
                // DrarelorLeftMenu.
                if ((sender as Control)?.Parent is DrarelorMenuItem m)
                {
                    if (m.Parent is DrarelorLeftMenu left)
                    {
                        item = left.Controls.Find("DrarelorMenuItem", false).Where(e => (e as DrarelorMenuItem).Selected)
                            .FirstOrDefault() as DrarelorMenuItem;
                    }
                }
            }

            // SetTab returns false when closing is refused or when this form's tab is already
            // open, and then the highlight is left as it was.
            if (SetTab())
            {
                item?.Reset();
                Highlight();
            }

        }

        private void Highlight()
        {
            Selected = true;
            BackColor = System.Drawing.Color.FromArgb(36, 78, 168);
            // Each highlight or reset loads a new Image from disk and releases the one it replaces;
            // HoverPicName must also exist in Resources.
            pbox.Image?.Dispose();
            pbox.Image = Image.FromFile(Path.Combine(CurrentPath, HoverPicName));
        }

        private void Reset()
        {
            BackColor = System.Drawing.Color.FromArgb(55, 100, 196);
            Selected = false;
            pbox.Image?.Dispose();
            pbox.Image = Image.FromFile(Path.Combine(CurrentPath, PicName));
        }

        /// <summary>
        /// Keeps at most one form beside page 0. With pages FrmHome and FrmA, clicking FrmB closes
        /// FrmA once its Cus_Closing agrees and opens FrmB; clicking FrmA again only selects it and
        /// returns false; clicking FrmHome closes FrmA and reloads the home page.
        /// </summary>
        private bool SetTab()
        {
            if (tcontrol.TabPages.Count > 1 && tcontrol.TabPages[1].Name != FormName)
            {
                var baseForm = (BaseForm)tcontrol.TabPages[1].Controls[0];
                if (!baseForm.Cus_Closing())
                {
                    return false;
                }

                baseForm.Close();
                tcontrol.TabPages.Remove(tcontrol.TabPages[1]);
            }

            if (FormName != "FrmHome")
            {
                foreach (TabPage tabPage in tcontrol.TabPages)
                {
                    if (tabPage.Name == FormName)
                    {
                        tcontrol.SelectedTab = tabPage;
                        return false;
                    }
                }

                TabPage tab = new TabPage
                {
                    Text = Title,
                    Name = FormName,
                };
                // FormName must be the bare type name of a BaseForm in
                // DRARELOR.Channel.Client.ChannelForm with a (Channel, Factory) constructor, or form
                // ends up null.
                var form = Activator.CreateInstance(
                    Type.GetType("DRARELOR.Channel.Client.ChannelForm." + FormName), new object[] { Channel, Factory }) as BaseForm;

                form.Factory = Factory;
                form.User = User;
                form.DBServer = DBServer;

                // A form only nests inside a tab page with TopLevel off; Dock makes it fill the
                // page.
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Dock = DockStyle.Fill;
                tab.Controls.Add(form);
                tcontrol.Controls.Add(tab);
                tcontrol.SelectedTab = tab;
                // Tag records the newly opened form so the next CheckTab asks it about unsent
                // data.
                tcontrol.Tag = form;
                form.Show();
            }
            else
            {
                // The home page is looked up by its tab name and only reselected and reloaded,
                // never created here.
                foreach (TabPage tabPage in tcontrol.TabPages)
                {
                    if (tabPage.Name == FormName)
                    {
                        tcontrol.SelectedTab = tabPage;
                        (tabPage.Controls.Find("FrmHome", false).FirstOrDefault() as FrmHome)?.ReloadUrl();
                    }
                }
            }

            return true;
        }

        private bool CheckTab()
        {
            var baseForm = tcontrol.Tag as BaseForm;
            // With no form in Tag, switching is allowed.
            if (baseForm == null) return true;

            return baseForm.GetUnUplaod() <= 0;
        }



    }
}
