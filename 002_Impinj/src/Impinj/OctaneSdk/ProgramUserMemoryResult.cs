/*
 * Adds no members, only a distinct ProgramTagMemoryResult type.
 */
namespace Impinj.OctaneSdk
{
    public class ProgramUserMemoryResult : ProgramTagMemoryResult
    {
    }
}
