/*
 * Has the same shape as ReadTidMemoryParams but is a separate type. Its own word count and word
 * pointer are both ushort, start at zero, and sit on top of the inherited read defaults.
 */
namespace Impinj.OctaneSdk
{
    public class ReadUserMemoryParams : ReadTagMemoryParams
    {
        private ushort word_count;

        public ushort WordCount
        {
            get => word_count;
            set => word_count = value;
        }

        private ushort word_pointer;

        public ushort WordPointer
        {
            get => word_pointer;
            set => word_pointer = value;
        }

        public ReadUserMemoryParams()
        {
            this.WordCount = 0;
            this.WordPointer = 0;
        }
    }
}
