/*
 * Base outcome of a tag operation; Tag starts as a new Tag.
 */
namespace Impinj.OctaneSdk
{
    public class TagOpResult
    {
        public TagOpResult()
        {
            this.Tag = new Tag();
        }

        public Tag Tag;
        public ushort OpId;
        public uint SequenceId;
    }
}
