using System.Windows.Forms;

namespace DRARELOR.Channel.Client
{
    public partial class DrarelorLeftMenu : UserControl
    {
        /// <summary>
        /// Empty host strip; menu items are added as children and looked up by the name
        /// "DrarelorMenuItem".
        /// </summary>
        public DrarelorLeftMenu()
        {
            InitializeComponent();
        }
    }
}
