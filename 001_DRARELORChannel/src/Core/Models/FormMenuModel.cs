namespace DRARELOR.Channel.Core.Models
{
    /// <summary>
    /// 客户端菜单（BasicData/GetClientMenus）
    /// </summary>
    public class FormMenuModel
    {
        public string Title { get; set; }

        /// <summary>Resources 目录下的图标文件名</summary>
        public string PicName { get; set; }

        /// <summary>Resources 目录下的选中图标文件名</summary>
        public string HoverPicName { get; set; }

        /// <summary>窗体类名</summary>
        public string FormName { get; set; }

        public string Tips { get; set; }
    }
}
