// Stand-in for the Impinj Octane SDK's reader shell socket interface and its message constants
// (no SDK here): what SshSocket (002) implements and RShellEngine (002) calls.
using Impinj.OctaneSdk;

namespace OctaneSdk.Impinj.OctaneSdk
{
    /// <summary>
    /// One connection to the reader shell, Telnet or SSH.
    /// </summary>
    public interface IRShellSocket
    {
        bool Connected { get; }

        /// <summary>Opens and signs in; throws OctaneSdkException(Constants.com_openfailed) on failure.</summary>
        void Connect();

        void Close();

        RShellCmdStatus Send(string cmd, out string reply);
    }

    public static class Constants
    {
        public const string com_openfailed = "Failed to open the connection to the reader shell.";
    }
}
