/*
 * Base for tag operations; every instance gets a ushort Id from one counter shared by all
 * subclasses.
 */
namespace Impinj.OctaneSdk
{
    public class TagOp
    {
        private static readonly object sCountLock = new object();
        private static ushort sCount;

        public TagOp()
        {
            AssignNextId();
        }

        /// <summary>
        /// Under the lock, each constructor gets a distinct next value. The first gets 1; after
        /// 65535 the count goes back to 1, skipping 0, so ids repeat.
        /// </summary>
        private void AssignNextId()
        {
            lock (sCountLock)
            {
                if (sCount == 0xffff)
                {
                    sCount = 1;
                }
                else
                {
                    sCount = (ushort)(sCount + 1);
                }
                this.Id = sCount;
            }
        }

        public ushort Id;
    }
}
