namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Sends commands to the reader shell over one socket, Telnet or SSH, which is chosen when it
    /// is opened.
    /// </summary>
    public class RShellEngine
    {
        private global::OctaneSdk.Impinj.OctaneSdk.IRShellSocket socket;

        /// <summary>Sends a command to the RShell socket and populates reply with the response.</summary>
        public RShellCmdStatus Send(string cmd, out string reply)
        {
            // Open or OpenSecureSession must run first, because socket is only assigned there.
            return socket.Send(cmd, out reply);
        }

        /// <summary>
        /// Opens an RShell connection using the specified password.
        /// </summary>
        public void Open(string address, string username, string password, int timeoutMs, RShellConnectionType connectionType)
        {
            // Any connection type other than Telnet falls through to SSH.
            if (connectionType == RShellConnectionType.Telnet)
            {
                socket = new global::OctaneSdk.Impinj.OctaneSdk.TelnetSocket(address, username, password, timeoutMs);
            }
            else
            {
                socket = new global::OctaneSdk.Impinj.OctaneSdk.SshSocket(address, username, password, timeoutMs);
            }

            socket.Connect();
        }

        /// <summary>
        /// Opens an RShell socket connection using the specified password.
        /// </summary>
        [System.Obsolete("Telnet has been deprecated. Use OpenSecureSession().")]
        public void Open(string address, string username, string password, int timeoutMs)
        {
            Open(address, username, password, timeoutMs, RShellConnectionType.Telnet);
        }

        /// <summary>
        /// Opens an RShell socket connection using secure session (SSH) protocol using the specified password.
        /// </summary>
        public void OpenSecureSession(string address, string username, string password, int timeoutMs)
        {
            Open(address, username, password, timeoutMs, RShellConnectionType.Ssh);
        }

        /// <summary>
        /// Closes the RShell socket connection.
        /// </summary>
        public void Close()
        {
            // Does nothing if it was never opened or is no longer connected, so it can be called
            // more than once.
            if (socket != null && socket.Connected)
            {
                socket.Close();
            }
        }
    }
}
