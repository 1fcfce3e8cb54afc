using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Garlevik.Mnis.Exceptions;


namespace Garlevik.Mnis.Connection
{
    #region " MnisSocket Connection "
        /// <summary>
        /// Wraps a TcpClient with a continuous asynchronous receive loop into one 1024-byte buffer
        /// shared across reads, which hands each complete frame to the handler as its own array.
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
            private int                  _bufferCount;

            /*  Events   */
            public event ReceiveDataDelegate OnResponseReceived;
            public event MNISServerFailedDelegate MNISFailed;
            #region " Nested Methods "
            public void Connect(String ip, int port, ReceiveDataDelegate callback, MNISServerFailedDelegate failCB)
            {
              _bufferRead = new byte[1024];
              _bufferCount = 0;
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

            public Boolean SendData(byte[] cmd)
            {
              try
              {
                  // A null command or a closed connection sends nothing and raises no error. The
                  // return value is always false.
                  if (cmd != null && _tcpSocket.Connected)
                  {
                      _stream.Write(cmd, 0, cmd.Length);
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
                      int count = _stream.EndRead(ar);
                      if (count == 0)
                      {
                          MNISFailed();
                          return;
                      }
                      _bufferCount += count;

                      // Takes out each complete frame (its two length bytes and the bytes they
                      // count); the bytes of a frame not yet complete stay for the next read.
                      List<byte[]> frames = new List<byte[]>();
                      int frameLength;
                      while (_bufferCount >= 2 && _bufferCount >= (frameLength = 2 + (_bufferRead[0] << 8 | _bufferRead[1])))
                      {
                          byte[] frame = new byte[frameLength];
                          Array.Copy(_bufferRead, frame, frameLength);
                          frames.Add(frame);
                          _bufferCount -= frameLength;
                          Array.Copy(_bufferRead, frameLength, _bufferRead, 0, _bufferCount);
                      }

                      // Begin new read operation
                      _asyncResult = _stream.BeginRead(_bufferRead, _bufferCount, _bufferRead.Length - _bufferCount, _asyncCallBack, null);

                      if (OnResponseReceived != null)
                      {
                            // Handlers receive each frame in its own array, so the next read
                            // does not overwrite a frame being parsed.
                            foreach (byte[] frame in frames)
                            {
                                OnResponseReceived(frame);
                            }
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
