namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Result of a kill password read; it carries only the base payload.
    /// </summary>
    public class ReadKillPasswordResult : ReadTagMemoryResult
    {
        // No unique payload...
    }
}
