// Stand-in for the Impinj Octane SDK's field-only classes (no SDK here): 002's files only declare
// fields, properties, lists or subclasses of these, so they carry no members of their own.
namespace Impinj.OctaneSdk
{
    public class ImpinjTimestamp
    {
    }

    public class BlockPermalockMask
    {
    }

    /// <summary>
    /// A read operation that ReportConfig.OptimizedReadOps lists.
    /// </summary>
    public class TagReadOp : TagOp
    {
    }

    /// <summary>
    /// Base of the Program*Params classes.
    /// </summary>
    public class ProgramTagMemoryParams
    {
    }

    /// <summary>
    /// Base of the Program*Result classes.
    /// </summary>
    public class ProgramTagMemoryResult
    {
    }

    /// <summary>
    /// Base of the Read*Result classes.
    /// </summary>
    public class ReadTagMemoryResult
    {
    }
}
