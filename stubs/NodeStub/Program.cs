// Stand-in for the nodes (networked motor controllers) of LDProgrammer. A node is a device and is
// not rebuilt: this program serves one or more nodes on loopback addresses so the program can be
// run and tested on one machine.
//
//   mono NodeStub.exe --nodes 127.0.0.2,127.0.0.3 --pc 127.0.0.1
//
// Options (defaults from NodeStub.exe.config): --broadcast 127.0.0.255, --tcp-port 40000,
// --monitor-port 40003, --quiet.
using System;
using System.Linq;
using System.Net;
using System.Threading;

namespace NodeStub
{
    static class Program
    {
        static int Main(string[] args)
        {
            NodeStubSettings settings = NodeStubSettings.FromConfig();
            string[] nodes = null;
            bool quiet = false;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--nodes": nodes = args[++i].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); break;
                        case "--pc": settings.Pc = IPAddress.Parse(args[++i]); break;
                        case "--broadcast": settings.Broadcast = IPAddress.Parse(args[++i]); break;
                        case "--tcp-port": settings.TcpPort = int.Parse(args[++i]); break;
                        case "--monitor-port": settings.MonitorPort = int.Parse(args[++i]); break;
                        case "--quiet": quiet = true; break;
                        default: throw new ArgumentException("unknown option " + args[i]);
                    }
                }
                if (nodes == null || nodes.Length == 0) throw new ArgumentException("--nodes is required");
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine("usage: mono NodeStub.exe --nodes 127.0.0.2,127.0.0.3 [--pc 127.0.0.1] [--broadcast 127.0.0.255] [--tcp-port 40000] [--monitor-port 40003] [--quiet]");
                return 2;
            }

            if (!quiet) NodeStubHost.Log = Console.Out;
            try
            {
                NodeStubHost.Start(nodes, settings);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("cannot start: " + ex.Message);
                return 1;
            }
            Console.WriteLine("NodeStub (stand-in for the nodes): " + string.Join(", ", nodes) + "; Ctrl+C stops.");

            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
            NodeStubHost.Stop();
            return 0;
        }
    }
}
