/*
 * Drives RShellEngine against a one-session Telnet peer on a loopback port. Peer starts listening
 * before it returns, so the address is ready when the engine connects, and its task returns what
 * the engine sent, the user name with the command or "refused", for the test to check. Write sends
 * each character as one byte through code page 28591, including the Telnet option bytes, and
 * ReadLine drops carriage returns and the three-byte option answers. One test covers a successful
 * command; the other covers a refused sign-in and a silent server, which must raise the same
 * error.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Impinj.OctaneSdk;
using Xunit;

namespace DRARELOR.Channel.Tests
{
    public class RShellTests
    {
        /// <summary>
        /// A Telnet peer on a loopback port for one session: offers to echo, prompts "login:" and
        /// "Password:", then either refuses the sign-in or answers one command as a reader shell does.
        /// </summary>
        private static (string address, Task<string> session) Peer(string password)
        {
            // Port 0 lets the system pick a free port, which is read back into the address.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var address = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            var session = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    // Listening stops once one client is in, so the peer serves a single session.
                    listener.Stop();
                    Write(stream, "\xFF\xFB\x01Impinj Reader\r\nlogin: ");
                    var user = ReadLine(stream);
                    Write(stream, "Password: ");
                    if (ReadLine(stream) != password)
                    {
                        Write(stream, "\r\nLogin incorrect\r\nlogin: ");
                        return user + " refused";
                    }
                    Write(stream, "\r\nWelcome\r\n> ");
                    var cmd = ReadLine(stream);
                    Write(stream, cmd + "\r\nStatus='0,Success'\r\n> ");
                    return user + " " + cmd;
                }
            });
            return (address, session);
        }

        private static void Write(Stream stream, string text)
        {
            // Code page 28591 maps every character below 256 to one byte, so the escape bytes go
            // out unchanged.
            var bytes = Encoding.GetEncoding(28591).GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Reads one line, leaving out the client's option answers (IAC verb option).</summary>
        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            // The loop ends at a newline or at the end of the stream; a 255 byte starts an IAC
            // sequence, and its verb and option bytes are read and dropped.
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b == 255)
                {
                    stream.ReadByte();
                    stream.ReadByte();
                }
                else if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return line.ToString();
        }

        [Fact]
        public void Telnet_session_signs_in_and_returns_the_commands_reply()
        {
            var (address, session) = Peer("impinj");
            var engine = new RShellEngine();

            // The password matches the peer's. The peer echoes the command and then ends with a
            // prompt, but the reply must hold only the status line, so the engine must drop both.
            engine.Open(address, "root", "impinj", 5000, RShellConnectionType.Telnet);
            var status = engine.Send("show system summary", out var reply);
            engine.Close();

            Assert.Equal(RShellCmdStatus.Success, status);
            Assert.Equal("Status='0,Success'\r\n", reply);
            Assert.True(session.Wait(5000));
            Assert.Equal("root show system summary", session.Result);
        }

        [Fact]
        public void Telnet_open_fails_on_a_refused_sign_in_and_on_a_silent_server()
        {
            var (address, session) = Peer("impinj");
            // The wrong password makes the peer refuse, and Open must throw an OctaneSdkException.
            var refused = Assert.Throws<OctaneSdkException>(() => new RShellEngine().Open(address, "root", "wrong", 5000));
            Assert.True(session.Wait(5000));
            Assert.Equal("root refused", session.Result);

            // This listener never accepts and never writes, so the connection gets no prompt; Open
            // with a 500 ms timeout must throw with the same message as the refused sign-in.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                var port = ((IPEndPoint)silent.LocalEndpoint).Port;
                var timedOut = Assert.Throws<OctaneSdkException>(() =>
                    new RShellEngine().Open("127.0.0.1:" + port, "root", "impinj", 500, RShellConnectionType.Telnet));
                Assert.Equal(refused.Message, timedOut.Message);
            }
            finally
            {
                silent.Stop();
            }
        }
    }
}
