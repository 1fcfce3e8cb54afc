using System;
using System.Net.Sockets;
using Garlevik.Mnis.Exceptions;


namespace Garlevik.Mnis.Connection
{
    #region " MnisSocket Connection "
        /// <summary>
        /// Wraps a TcpClient with a continuous asynchronous receive loop into one 1024-byte buffer
        /// shared across reads.
        /// </summary>
        internal class MnisSocket
        {
            public delegate void ReceiveDataDelegate(byte[] receivedBytes);
            public delegate void MNISServerFailedDelegate();
            /*  Members   */
            private TcpClient            _tcpSocket;
            private NetworkStream        _stream;
            private AsyncCallback        _asyncCallBack;
            private IAsyncResult         _asyncResult;
            private byte[]               _bufferRead;

            /*  Events   */
            public event ReceiveDataDelegate OnResponseReceived;
            public event MNISServerFailedDelegate MNISFailed;
            #region " Nested Methods "
            public void Connect(String ip, int port, ReceiveDataDelegate callback, MNISServerFailedDelegate failCB)
            {
              _bufferRead = new byte[1024];
              try
              {
                // Connects synchronously, and a failure propagates to MnisController.Connect.
                _tcpSocket = new TcpClient(ip, port);
                _stream = _tcpSocket.GetStream();
                OnResponseReceived = callback;
                MNISFailed = failCB;

                if (_asyncCallBack == null)
                {
                  _asyncCallBack = new AsyncCallback(ReceiveDataCallback);
                }
                // Starts the receive loop, which ReceiveDataCallback re-arms on each completion.
                _asyncResult = _stream.BeginRead(_bufferRead, 0, _bufferRead.Length, _asyncCallBack, null);
              }
              catch (Exception)
              {
                throw;
              }
            }

            public Boolean SendData(byte[] cmmd)
            {
              try
              {
                  // A null command or a closed connection sends nothing and raises no error. The
                  // return value is always false.
                  if (cmmd != null && _tcpSocket.Connected)
                  {
                      _stream.Write(cmmd, 0, cmmd.Length);
                  }
              }
              catch (Exception)
              {
                throw;
              }

              return false;
            }

            public void Disconnect()
            {
              try
              {
                  // Nulling the client before Close lets the read that Close completes skip
                  // processing through the check in ReceiveDataCallback, so closing the link
                  // here is not reported as a server failure.
                  TcpClient client = _tcpSocket;
                  _tcpSocket = null;
                  _asyncCallBack = null;
                  _asyncResult = null;
                  client.Close();
              }
              catch (Exception)
              {
                throw;
              }
            }
            #endregion

            #region " Event Handlers "
            private void ReceiveDataCallback(IAsyncResult ar)
            {
              try
              {
                  if (_tcpSocket != null && _tcpSocket.Client != null)
                  {
                      // Completed receive operation; no bytes means the server closed the link.
                      if (_stream.EndRead(ar) == 0)
                      {
                          MNISFailed();
                          return;
                      }

                      // Begin new read operation
                      _asyncResult = _stream.BeginRead(_bufferRead, 0, _bufferRead.Length, _asyncCallBack, null);

                      if (OnResponseReceived != null)
                      {
                            // Handlers receive the full 1024-byte buffer regardless of how many
                            // bytes this read returned.
                            OnResponseReceived(_bufferRead);
                      }
                  }
              }
              catch (Exception )
              {
                // Any exception here, including one thrown by the response handler, is reported as
                // a server failure.
                MNISFailed();
              }
            }
            #endregion
        }
        #endregion
}
