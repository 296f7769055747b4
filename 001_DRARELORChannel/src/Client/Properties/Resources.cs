using System;
using System.Drawing;
using System.IO;

namespace DRARELOR.Channel.Client.Properties
{
    /// <summary>
    /// 界面图片：取程序目录 Resources 下的同名 png，文件不存在时给空白图
    /// </summary>
    public static class Resources
    {
        private static readonly string ResourcePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");

        public static Image icon => Load(nameof(icon));

        public static Image ffix_hover => Load(nameof(ffix_hover));

        public static Image mclose => Load(nameof(mclose));

        public static Image check => Load(nameof(check));

        public static Image uncheck => Load(nameof(uncheck));

        /// <summary>
        /// Each call returns a new image, as a resource manager does. The file is read into memory
        /// so it is not kept locked.
        /// </summary>
        private static Image Load(string name)
        {
            var file = Path.Combine(ResourcePath, name + ".png");
            if (!File.Exists(file)) return new Bitmap(16, 16);

            return Image.FromStream(new MemoryStream(File.ReadAllBytes(file)));
        }
    }
}
