/*
 * Starts the ChannelServer program under mono on a free loopback port for the tests in the
 * "server" collection, and points XmlConfig<Setting>.Current.ServerUrl at it. Start kills any
 * earlier process first, so it can be called again with another data file. It then waits until the
 * port accepts a TCP connection and fails the test if that takes longer than Dialogs.Pump's
 * default ten seconds. xUnit builds one fixture for the whole collection and calls Dispose, which
 * kills the process, once those tests are done.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NewLife.Xml;
using DRARELOR.Channel.Client;
using Xunit;

namespace DRARELOR.Channel.Tests
{
    /// <summary>Starts the server stand-in (stubs/ChannelServer) on a free loopback port and points Setting at it.</summary>
    public sealed class ChannelServerFixture : IDisposable
    {
        private Process _process;

        /// <summary>The stand-in's build output, beside its data file channel-data.json.</summary>
        public static readonly String Folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/ChannelServer/bin/Debug/net48"));

        public String Url { get; private set; }

        public ChannelServerFixture() => Start(null);

        /// <summary>Starts again, with another data file when one is given.</summary>
        public void Start(String dataFile)
        {
            Dispose();
            // FreePort only promises that nothing listens on the port at the moment it is asked.
            var port = FreePort();

            var exe = Path.Combine(Folder, "ChannelServer.exe");
            // The server gets the port and the data file as arguments; a null dataFile leaves the
            // last argument empty.
            _process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port} {dataFile}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Reading the redirected output asynchronously keeps the pipe drained, so the child
            // can keep writing to it.
            _process.BeginOutputReadLine();
            Url = $"http://127.0.0.1:{port}";
            XmlConfig<Setting>.Current.ServerUrl = Url;

            // The connect attempt is retried while the message loop runs; a SocketException only
            // means the server is not listening yet.
            Assert.True(Dialogs.Pump(() =>
            {
                try
                {
                    using var client = new TcpClient("127.0.0.1", port);
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }), "server stand-in did not start");
        }

        /// <summary>A loopback port that nothing listens on.</summary>
        public static Int32 FreePort()
        {
            // Port 0 lets the system pick a free port; the listener is stopped as soon as the port
            // is known, so the server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // The process is killed only while it is still running, so Dispose can be called
            // again, as Start does.
            if (_process != null && !_process.HasExited) _process.Kill();
            _process = null;
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ChannelServerFixture> { }
}
