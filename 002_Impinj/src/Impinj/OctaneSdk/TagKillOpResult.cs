/*
 * Outcome of a kill operation, held as a status value.
 */
namespace Impinj.OctaneSdk
{
    public class TagKillOpResult : TagOpResult
    {
        public KillResultStatus Result;
    }
}
