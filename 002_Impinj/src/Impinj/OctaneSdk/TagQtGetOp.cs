/*
 * Request for a QT get operation that needs an access password.
 */
namespace Impinj.OctaneSdk
{
    public class TagQtGetOp : TagOp
    {
        private TagData accessPassword;
        /// <summary>
        /// Null assignments are ignored, and the constructor sets a new TagData, so this getter
        /// never returns null.
        /// </summary>
        public TagData AccessPassword
        {
            get
            {
                return this.accessPassword;
            }
            set
            {
                if (value != null)
                {
                    this.accessPassword = value;
                }
            }
        }

        public TagQtGetOp()
        {
            this.accessPassword = new TagData();
        }
    }
}
