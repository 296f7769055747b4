namespace Impinj.OctaneSdk
{
    /// <summary>
    /// This event is raised when the reader has lost one or more TagReport messages
    /// due to an overflow of the report buffer.
    /// </summary>
    public class ReportBufferOverflowEvent
    {
    }
}
