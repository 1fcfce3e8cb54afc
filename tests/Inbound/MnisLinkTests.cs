using System.Net;
using System.Net.Sockets;
using System.Threading;
using Garlevik.Mnis.Controller;
using Garlevik.Mnis.Util;
using SsInboundController.ControllerSSIB;
using Xunit;

namespace Tests.Inbound
{
    /// <summary>
    /// Tests in the Lrrp collection do not run in parallel, since they share the controller
    /// singletons.
    /// </summary>
    [Collection("Lrrp")]
    public class MnisLinkTests
    {
        [Fact]
        public void OwnDisconnectIsQuietAndAServerCloseIsAFailure()
        {
            // Port 0 lets the system pick a free port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ushort port = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
            var failed = new SemaphoreSlim(0);
            SsibMnisController.MNISServerFailed onFailed = () => failed.Release();
            SsibMnisController.Instance.OnMNISServerFailed += onFailed;
            try
            {
                SsibMnisController.Instance.Connect("127.0.0.1", port);
                // The connection is accepted before the disconnect so that the link is fully up
                // when it is closed.
                using (listener.AcceptTcpClient())
                {
                    SsibMnisController.Instance.Disconnect();
                    // Closing the link from this side must raise no failure within a second.
                    Assert.False(failed.Wait(1000), "closing the link was reported as a server failure");
                }

                SsibMnisController.Instance.Connect("127.0.0.1", port);
                // The query is sent so that a reply is pending when the server closes.
                MnisController.Instance.SendMNISControlInterfaceVersionQuery();
                // The server accepts and closes at once, which must be reported as a failure.
                listener.AcceptTcpClient().Close();
                Assert.True(failed.Wait(10000), "the server closing the link was not reported");
                Assert.False(SsibMnisController.Instance.IsConnected);
                // The query sent before the close gets no reply, so it no longer waits for one.
                Assert.NotEqual(Constants.ResponseState.WAITING_FOR_QUERY_RESPONSE, MnisController.Instance.Message._respState);
            }
            finally
            {
                SsibMnisController.Instance.OnMNISServerFailed -= onFailed;
                SsibMnisController.Instance.Disconnect();
                listener.Stop();
            }
        }

        [Fact]
        public void AReplySplitOverTwoReadsIsParsedWhenComplete()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            MnisController mnis = MnisController.Instance;
            var waiting = Constants.ResponseState.WAITING_FOR_QUERY_RESPONSE;
            try
            {
                mnis.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    NetworkStream stream = server.GetStream();
                    mnis.SendMNISControlInterfaceVersionQuery();
                    // A version query is 11 bytes, and Read may return fewer bytes than asked,
                    // hence the loop.
                    var request = new byte[11];
                    for (int read = 0; read < request.Length; )
                    {
                        read += stream.Read(request, read, request.Length - read);
                    }
                    // The reply echoes the request's sequence number; software version 2.31.283.
                    var reply = new byte[] { 0, 13, 0x81, request[3], request[4], request[5], request[6], 0, 1, 0, 1, 2, 31, 0x01, 0x1B };
                    // Only the first 5 bytes are sent, so the parser must keep waiting rather than
                    // parse a part.
                    stream.Write(reply, 0, 5);
                    Thread.Sleep(300);
                    Assert.Equal(waiting, mnis.Message._respState);

                    stream.Write(reply, 5, reply.Length - 5);
                    // This polls up to 50 times 100 ms for the rest of the reply to be parsed.
                    for (int i = 0; i < 50 && mnis.Message._respState == waiting; i++)
                    {
                        Thread.Sleep(100);
                    }
                    Assert.Equal(Constants.ResponseState.ANSWERED, mnis.Message._respState);
                    Assert.Equal(new object[] { (byte)2, (byte)31, (ushort)283 },
                        new object[] { mnis.Message._swMajorVersion, mnis.Message._swMinorVersion, mnis.Message._swRevisionVersion });
                }
            }
            finally
            {
                mnis.Disconnect();
                listener.Stop();
            }
        }
    }
}
