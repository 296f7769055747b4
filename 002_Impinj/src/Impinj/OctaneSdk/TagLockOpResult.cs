/*
 * Outcome of a lock operation, held as a status value.
 */
namespace Impinj.OctaneSdk
{
    public class TagLockOpResult : TagOpResult
    {
        public LockResultStatus Result;
    }
}
