namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Result of a user memory read; it carries only the base payload.
    /// </summary>
    public class ReadUserMemoryResult : ReadTagMemoryResult
    {
        // No unique payload...
    }
}
