namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Parameters for reading the kill password of a tag.
    /// </summary>
    public class ReadKillPasswordParams : ReadTagMemoryParams
    {
        // No unique parameters...
    }
}
