/*
 * Holds the settings shared by the memory read parameter types. Each property wraps one private
 * field with no checks, and the constructor fills in the defaults, including a TimeoutInMs of
 * 5000. ReadTidMemoryParams and ReadUserMemoryParams derive from it and add their own word range
 * fields. Because base constructors run first, these shared defaults are already set when the
 * derived constructors assign theirs.
 */
namespace Impinj.OctaneSdk
{
    public class ReadTagMemoryParams
    {
        private string access_password;

        public string AccessPassword
        {
            get => access_password;
            set => access_password = value;
        }

        private ushort antenna_port_number;

        public ushort AntennaPortNumber
        {
            get => antenna_port_number;
            set => antenna_port_number = value;
        }

        private ushort retry_count;

        public ushort RetryCount
        {
            get => retry_count;
            set => retry_count = value;
        }

        private string target_tag;

        public string TargetTag
        {
            get => target_tag;
            set => target_tag = value;
        }

        private int timeout_in_ms;

        public int TimeoutInMs
        {
            get => timeout_in_ms;
            set => timeout_in_ms = value;
        }

        public ReadTagMemoryParams()
        {
            this.AccessPassword = "00000000";
            this.AntennaPortNumber = 0;
            this.RetryCount = 0;
            this.TargetTag = "";
            this.TimeoutInMs = 5000;
        }
    }
}
