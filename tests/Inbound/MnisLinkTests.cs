using System.Net;
using System.Net.Sockets;
using System.Threading;
using SsInboundController.ControllerSSIB;
using Xunit;

namespace Tests.Inbound
{
    public class MnisLinkTests
    {
        [Fact]
        public void OwnDisconnectIsQuietAndAServerCloseIsAFailure()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ushort port = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
            var failed = new SemaphoreSlim(0);
            SsibMnisController.MNISServerFailed onFailed = () => failed.Release();
            SsibMnisController.Instance.OnMNISServerFailed += onFailed;
            try
            {
                SsibMnisController.Instance.Connect("127.0.0.1", port);
                using (listener.AcceptTcpClient())
                {
                    SsibMnisController.Instance.Disconnect();
                    Assert.False(failed.Wait(1000), "closing the link was reported as a server failure");
                }

                SsibMnisController.Instance.Connect("127.0.0.1", port);
                listener.AcceptTcpClient().Close();
                Assert.True(failed.Wait(10000), "the server closing the link was not reported");
                Assert.False(SsibMnisController.Instance.IsConnected);
            }
            finally
            {
                SsibMnisController.Instance.OnMNISServerFailed -= onFailed;
                SsibMnisController.Instance.Disconnect();
                listener.Stop();
            }
        }
    }
}
