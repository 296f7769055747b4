namespace Impinj.OctaneSdk
{
    /// <summary>
    /// This event is raised when the reader has started inventory, but before
    /// any tags are read.
    /// </summary>
    public class ReaderStartedEvent
    {
    }
}
