/*
 * Outcome of a margin read operation, held in a settable property.
 */
namespace Impinj.OctaneSdk
{
    public class TagMarginReadOpResult : TagOpResult
    {
        public MarginReadResult Result { get; set; }
    }
}
