namespace Impinj.OctaneSdk
{
    /// <summary>
    /// This event is raised when the reader has stopped reading tags.
    /// </summary>
    public class ReaderStoppedEvent
    {
    }
}
