/*
 * Checks that FrmMessageBox.ZShow returns OK once the Dialogs timer clicks OK, and that the box
 * showed exactly the given text.
 */
using System.Windows.Forms;
using DRARELOR.Channel.Client.ChannelForm;
using Xunit;

namespace DRARELOR.Channel.Tests
{
    public class MessageBoxTests
    {
        [Fact]
        public void ZShow_shows_its_text_and_returns_OK_when_OK_is_clicked()
        {
            using var dialogs = new Dialogs();

            var result = FrmMessageBox.ZShow("保存配置成功");

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { "保存配置成功" }, dialogs.Texts);
        }
    }
}
