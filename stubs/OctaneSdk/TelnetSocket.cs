// Stand-in for the Impinj Octane SDK's Telnet reader shell socket: a small working Telnet client.
// TCP port 23 (or the port after "host:"), options refused except the server's ECHO and
// SUPPRESS-GO-AHEAD; signs in at the "login:" and "Password:" prompts, then reads each command's
// answer up to the next prompt.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Impinj.OctaneSdk;

namespace OctaneSdk.Impinj.OctaneSdk
{
    public class TelnetSocket : IRShellSocket
    {
        private const byte IAC = 255, DONT = 254, DO = 253, WONT = 252, WILL = 251, SB = 250, SE = 240;
        private const byte ECHO = 1, SGA = 3;

        private readonly string host;
        private readonly int port = 23;
        private readonly string username;
        private readonly string password;
        private TcpClient client;
        private NetworkStream stream;

        // Where the option decoder stands between reads: 0 text, 1 after IAC, 2 after IAC and a
        // WILL/WONT/DO/DONT, 3 inside a subnegotiation, 4 after IAC inside a subnegotiation.
        private int iacState;
        private byte iacVerb;

        public TelnetSocket(string address, string username, string password, int timeoutMs)
        {
            host = address;
            int colon = address.LastIndexOf(':');
            if (colon > 0 && address.IndexOf(':') == colon && int.TryParse(address.Substring(colon + 1), out var p))
            {
                host = address.Substring(0, colon);
                port = p;
            }
            this.username = username;
            this.password = password;
            ReceiveTimeout = timeoutMs;
        }

        public bool Connected
        {
            get { return client != null && client.Connected; }
        }

        /// <summary>
        /// Milliseconds to wait for the connection, for each prompt and for each command's answer.
        /// </summary>
        public int ReceiveTimeout { get; set; }

        /// <summary>
        /// Connects and signs in. A refused connection, a timeout, "Login incorrect" or a new login
        /// prompt fail as SshSocket fails: OctaneSdkException(Constants.com_openfailed).
        /// </summary>
        public void Connect()
        {
            try
            {
                client = new TcpClient();
                if (!client.ConnectAsync(host, port).Wait(ReceiveTimeout))
                {
                    throw new TimeoutException();
                }
                stream = client.GetStream();
                iacState = 0;

                if (!ReadUntil(EndsWithLogin, out _))
                {
                    throw new TimeoutException();
                }
                WriteLine(username);
                if (!ReadUntil(t => t.TrimEnd().EndsWith("assword:"), out _))
                {
                    throw new TimeoutException();
                }
                WriteLine(password);
                if (!ReadUntil(t => IsPrompt(t) || EndsWithLogin(t), out var answer)
                    || answer.IndexOf("Login incorrect", StringComparison.OrdinalIgnoreCase) >= 0
                    || EndsWithLogin(answer))
                {
                    throw new UnauthorizedAccessException();
                }
            }
            catch
            {
                Close();
                throw new OctaneSdkException(Constants.com_openfailed);
            }
        }

        public void Close()
        {
            stream?.Dispose();
            client?.Close();
            stream = null;
            client = null;
        }

        /// <summary>
        /// Sends the command and returns its output: the text up to the next prompt, without the
        /// echoed command line and the prompt line.
        /// </summary>
        public RShellCmdStatus Send(string cmd, out string reply)
        {
            try
            {
                WriteLine(cmd);
                bool prompted = ReadUntil(IsPrompt, out var text);
                int start = 0;
                if (text.StartsWith(cmd))
                {
                    start = text.IndexOf('\n') + 1;
                    if (start == 0)
                    {
                        start = text.Length;
                    }
                }
                if (!prompted)
                {
                    reply = text.Substring(start);
                    return RShellCmdStatus.Failure;
                }
                int end = text.LastIndexOf('\n') + 1;
                reply = end > start ? text.Substring(start, end - start) : "";
                return RShellCmdStatus.Success;
            }
            catch (IOException)
            {
                reply = "";
                return RShellCmdStatus.Failure;
            }
        }

        /// <summary>A shell prompt: the text so far ends with &gt;, #, $ or %.</summary>
        private static bool IsPrompt(string text)
        {
            var s = text.TrimEnd();
            return s.Length > 0 && ">#$%".IndexOf(s[s.Length - 1]) >= 0;
        }

        private static bool EndsWithLogin(string text)
        {
            return text.TrimEnd().EndsWith("login:", StringComparison.OrdinalIgnoreCase);
        }

        private void WriteLine(string line)
        {
            var bytes = Encoding.UTF8.GetBytes(line + "\r\n");
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Reads until the text so far satisfies done and nothing more is waiting. False when the
        /// timeout passes or the server closes first; text then holds what came.
        /// </summary>
        private bool ReadUntil(Func<string, bool> done, out string text)
        {
            var received = new StringBuilder();
            var buffer = new byte[4096];
            var deadline = DateTime.UtcNow.AddMilliseconds(ReceiveTimeout);
            while (true)
            {
                text = received.ToString();
                var left = deadline - DateTime.UtcNow;
                if (left <= TimeSpan.Zero || !client.Client.Poll((int)Math.Min(left.TotalMilliseconds * 1000, int.MaxValue), SelectMode.SelectRead))
                {
                    return false;
                }
                int count = stream.Read(buffer, 0, buffer.Length);
                if (count == 0)
                {
                    return false;
                }
                received.Append(Decode(buffer, count));
                text = received.ToString();
                if (done(text) && !stream.DataAvailable)
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Takes the Telnet commands out of the bytes, answering option requests, and returns the text.
        /// </summary>
        private string Decode(byte[] buffer, int count)
        {
            var data = new MemoryStream();
            for (int i = 0; i < count; i++)
            {
                byte b = buffer[i];
                switch (iacState)
                {
                    case 0:
                        if (b == IAC)
                        {
                            iacState = 1;
                        }
                        else if (b != 0)
                        {
                            data.WriteByte(b);
                        }
                        break;
                    case 1:
                        if (b == IAC)
                        {
                            data.WriteByte(b);
                            iacState = 0;
                        }
                        else if (b >= WILL && b <= DONT)
                        {
                            iacVerb = b;
                            iacState = 2;
                        }
                        else
                        {
                            iacState = b == SB ? 3 : 0;
                        }
                        break;
                    case 2:
                        Answer(iacVerb, b);
                        iacState = 0;
                        break;
                    case 3:
                        if (b == IAC)
                        {
                            iacState = 4;
                        }
                        break;
                    case 4:
                        iacState = b == SE ? 0 : 3;
                        break;
                }
            }
            return Encoding.UTF8.GetString(data.ToArray());
        }

        /// <summary>
        /// Lets the server echo and suppress go-ahead; refuses every other option. WONT and DONT need
        /// no answer.
        /// </summary>
        private void Answer(byte verb, byte option)
        {
            byte reply;
            if (verb == WILL)
            {
                reply = option == ECHO || option == SGA ? DO : DONT;
            }
            else if (verb == DO)
            {
                reply = WONT;
            }
            else
            {
                return;
            }
            stream.Write(new[] { IAC, reply, option }, 0, 3);
        }
    }
}
