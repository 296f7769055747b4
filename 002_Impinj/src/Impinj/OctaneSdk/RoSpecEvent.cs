namespace Impinj.OctaneSdk
{
    /// <summary>
    /// These events are raised when a ROSpec's lifecycle state changes.
    /// </summary>
    public class RoSpecEvent
    {
        /// <summary>
        /// A public field, so changing it raises no notification.
        /// </summary>
        public RoSpecEventType Event;
    }
}
