/*
 * Starts the node stub once for the test class and stops it afterwards, then drives clstcp_com
 * against it: a parameter written and read back, connection and request failures, and the raw
 * reply to an unrecognised command.
 */
using System;
using System.Threading;
using NodeStub;
using Xunit;

namespace LDProgrammer.Tests
{
    /// <summary>
    /// The node stand-in (stubs/NodeStub) in this process, at 127.0.0.2 and 127.0.0.3, for the PC
    /// 127.0.0.1.
    /// </summary>
    public class NodeStubFixture : IDisposable
    {
        public NodeStubFixture()
        {
            NodeStubHost.Start(new[] { "127.0.0.2", "127.0.0.3" }, "127.0.0.1");
        }

        public void Dispose()
        {
            NodeStubHost.Stop();
        }
    }

    /// <summary>
    /// clstcp_com's exchanges with a node.
    /// </summary>
    public class ClsTcpComTests : IClassFixture<NodeStubFixture>
    {
        [Fact]
        public void Write_Then_Read_Parameter()
        {
            using (clstcp_com tcp = new clstcp_com("127.0.0.2"))
            {
                Assert.True(tcp.Connect());
                Assert.True(tcp.Write_Parameter_Single(21, 3, 1, 17));
                ulong v;
                // The same three address arguments as the write, so the 17 written comes back.
                Assert.True(tcp.Read_Parameter_Single(21, 3, 1, out v));
                Assert.Equal(17UL, v);
                tcp.Closed();
            }
        }

        [Fact]
        public void Connect_Where_Nothing_Listens_Returns_False()
        {
            clstcp_com tcp = new clstcp_com("127.0.0.250");
            Assert.False(tcp.Connect());
            // Closed is called twice after a failed Connect, so repeated closing must not throw.
            tcp.Closed();
            tcp.Closed();
        }

        [Fact]
        public void Not_Connected_Returns_False()
        {
            // Connect is never called, so each request returns false or null instead of sending.
            clstcp_com tcp = new clstcp_com("127.0.0.2");
            ulong v;
            Assert.False(tcp.Read_Parameter_Single(20, 2, 2, out v));
            Assert.False(tcp.Monitor_Start("127.0.0.1"));
            Assert.Null(tcp.Read_Zip(0));
        }

        [Fact]
        public void Unknown_Command_Answers_Status_2()
        {
            byte[] reply = null;
            ManualResetEvent got = new ManualResetEvent(false);
            clstcp_com tcp = new clstcp_com("127.0.0.2");
            Assert.True(tcp.Connect());
            // Attached before Send so the reply cannot arrive unhandled.
            tcp.OnRecv += r => { reply = r; got.Set(); };
            tcp.Send(new byte[] { 0x7F, 0x05, 0x00, 0x00 });
            Assert.True(got.WaitOne(5000));
            // The first byte 0x7F becomes status 2; the other three bytes come back unchanged.
            Assert.Equal(new byte[] { 2, 5, 0, 0 }, reply);
            tcp.Closed();
        }
    }
}
