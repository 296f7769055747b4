namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Result of a TID read; it carries only the base payload.
    /// </summary>
    public class ReadTidMemoryResult : ReadTagMemoryResult
    {
        // No unique payload...
    }
}
