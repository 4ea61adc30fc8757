// Stand-in for a node's FTP server (a device, not rebuilt). It serves what the program's managed
// clsftp sends: USER/PASS, TYPE, PORT (active mode), STOR, RETR, QUIT. Files live in the node's
// memory, one per user slot and name (user1 = lower-neighbour logic, user2 = upper, any other
// user = the node's own files: "logic" is its .bin, another name is its backup zip).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace NodeStub
{
    /// <summary>
    /// One FTP control connection. Every reply is sent at once (clsftp waits for each reply).
    /// </summary>
    class StubFtpSession
    {
        readonly StubNode node;
        readonly TcpClient control;
        string user = "";
        IPEndPoint data_target = null;

        internal StubFtpSession(StubNode node, TcpClient control)
        {
            this.node = node;
            this.control = control;
        }

        internal void Run()
        {
            NetworkStream s = control.GetStream();
            StreamReader reader = new StreamReader(s, Encoding.ASCII);
            Reply(s, "220 NodeStub FTP ready");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int sp = line.IndexOf(' ');
                string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToUpperInvariant();
                string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
                NodeStubHost.WriteLog("[" + node.Address + "] ftp " + (cmd == "PASS" ? "PASS ****" : line));
                switch (cmd)
                {
                    case "USER":
                        // Any name is taken and only chooses the file slot; unlike a standard FTP
                        // server, no account is checked.
                        user = arg;
                        Reply(s, "331 Password required");
                        break;
                    case "PASS":
                        // Any password passes, even without USER first; a standard FTP server
                        // checks it and answers 530 on failure.
                        Reply(s, "230 Logged in");
                        break;
                    case "TYPE":
                        // TYPE is acknowledged but ignored, so files always move as raw bytes; in
                        // ASCII type a standard server converts line ends.
                        Reply(s, "200 Type set");
                        break;
                    case "PORT":
                        data_target = ParsePort(arg);
                        // ループバック以外には接続しない
                        if (data_target == null || !IPAddress.IsLoopback(data_target.Address))
                        {
                            data_target = null;
                            Reply(s, "501 Bad PORT");
                        }
                        else
                        {
                            Reply(s, "200 PORT ok");
                        }
                        break;
                    case "STOR":
                        Stor(s, arg);
                        break;
                    case "RETR":
                        Retr(s, arg);
                        break;
                    case "QUIT":
                        Reply(s, "221 Bye");
                        return;
                    default:
                        // PASV, LIST, CWD, DELE and every other unlisted command get 502 here,
                        // unlike a standard FTP server.
                        Reply(s, "502 Not implemented");
                        break;
                }
            }
        }

        static void Reply(NetworkStream s, string text)
        {
            byte[] b = Encoding.ASCII.GetBytes(text + "\r\n");
            s.Write(b, 0, b.Length);
        }

        static IPEndPoint ParsePort(string arg)
        {
            string[] p = arg.Split(',');
            if (p.Length != 6) return null;
            byte[] b = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                if (!byte.TryParse(p[i].Trim(), out b[i])) return null;
            }
            return new IPEndPoint(new IPAddress(new byte[] { b[0], b[1], b[2], b[3] }), (b[4] << 8) + b[5]);
        }

        TcpClient OpenData()
        {
            if (data_target == null) return null;
            try
            {
                TcpClient c = new TcpClient(new IPEndPoint(node.Address, 0));
                c.ReceiveTimeout = 30000;
                c.SendTimeout = 30000;
                c.Connect(data_target);
                return c;
            }
            catch
            {
                return null;
            }
            finally
            {
                data_target = null;
            }
        }

        void Stor(NetworkStream s, string name)
        {
            if (name == "")
            {
                Reply(s, "501 No file name");
                return;
            }
            Reply(s, "150 Opening data connection");
            TcpClient c = OpenData();
            if (c == null)
            {
                Reply(s, "425 Cannot open data connection");
                return;
            }
            MemoryStream ms = new MemoryStream();
            try
            {
                using (c)
                {
                    c.GetStream().CopyTo(ms);
                }
            }
            catch
            {
                Reply(s, "426 Transfer aborted");
                return;
            }
            node.StoreFile(user, name, ms.ToArray());
            Reply(s, "226 Transfer complete");
        }

        void Retr(NetworkStream s, string name)
        {
            byte[] data = node.LoadFile(user, name);
            if (data == null)
            {
                Reply(s, "550 No such file");
                return;
            }
            Reply(s, "150 Opening data connection");
            TcpClient c = OpenData();
            if (c == null)
            {
                Reply(s, "425 Cannot open data connection");
                return;
            }
            try
            {
                using (c)
                {
                    c.GetStream().Write(data, 0, data.Length);
                    c.Client.Shutdown(SocketShutdown.Send);
                }
            }
            catch
            {
                Reply(s, "426 Transfer aborted");
                return;
            }
            Reply(s, "226 Transfer complete");
        }
    }
}
