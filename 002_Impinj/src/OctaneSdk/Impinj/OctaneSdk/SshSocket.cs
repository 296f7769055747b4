using System;

using Impinj.OctaneSdk;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace OctaneSdk.Impinj.OctaneSdk
{
    /// <summary>
    /// Constructs a shell socket for SSH (secure shell).
    /// </summary>
    internal class SshSocket : IRShellSocket
    {
        private readonly SshClient client;

        /// <summary>
        /// Constructs an SSH rshell socket.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="timeoutMs"></param>
        public SshSocket(string address, string username, string password, int timeoutMs)
        {
            // The client is created here, but nothing opens the connection until Connect is
            // called.
            client = new SshClient(address, username, password);
            ReceiveTimeout = timeoutMs;
        }

        /// <summary>
        /// Boolean indicates whether remote socket is connected.
        /// </summary>
        public bool Connected
        {
            get { return client.IsConnected; }
        }

        /// <summary>
        /// Receive timeout, in milliseconds that we should wait for a reply to a command.
        /// </summary>
        public int ReceiveTimeout { get; set; }

        /// <summary>
        /// Opens the remote socket.
        /// </summary>
        public void Connect()
        {
            try
            {
                client.Connect();
            }
            catch
            {
                // Any connection error is replaced by a generic SDK exception and the inner cause
                // is dropped.
                throw new OctaneSdkException(Constants.com_openfailed);
            }
        }

        /// <summary>
        /// Closes the remote socket.
        /// </summary>
        public void Close()
        {
            // After Dispose this socket cannot be reconnected; a new instance is needed.
            client.Disconnect();
            client.Dispose();
        }

        /// <summary>
        /// Sends a command on the remote socket.
        /// </summary>

        public RShellCmdStatus Send(string cmd, out string reply)
        {
            RShellCmdStatus status = RShellCmdStatus.Unknown;

            using (SshCommand command = client.CreateCommand(cmd))
            {
                // Each command gets its own timeout taken from the current ReceiveTimeout.
                command.CommandTimeout = TimeSpan.FromMilliseconds(ReceiveTimeout);

                try 
                {
                    command.Execute();
                }
                catch (SshConnectionException)
                {
                    // A connection loss or timeout marks failure, but any output already received
                    // still overrides it below.
                    status = RShellCmdStatus.Failure;
                }
                catch (SshOperationTimeoutException)
                {
                    status = RShellCmdStatus.Failure;
                }

                // Success is judged only by non-empty output; a command that ran but printed
                // nothing stays Unknown.
                if (!String.IsNullOrEmpty(command.Result))
                {
                    status = RShellCmdStatus.Success;
                }

                reply = command.Result;
            }

            return status;
        }
    }
}
