/*
 * Drives one shared MNIS connection. The single instance owns a socket and one message object.
 * Each Send...Request method sets the message's op code and the reply state it awaits, then builds
 * the frame and writes it. Replies arrive on the socket's read callback and are parsed into that
 * same message object, so callers read the message's response state to learn whether the last
 * request was answered. A link failure reported by the socket marks that state as a wrong answer
 * and raises MNISFailedHandler.
 */
using System;
using Garlevik.Mnis.Connection;
using Garlevik.Mnis.Model;
using Garlevik.Mnis.Util;
using Garlevik.Mnis.Exceptions;
using Garlevik.Mnis.Properties;

namespace Garlevik.Mnis.Controller
{
    public class MnisController
    {
      public delegate void MNISServerFailedHandler();
      public event MNISServerFailedHandler MNISFailedHandler;
        /*  Members   */
        private static MnisController _instance;
        private MnisSocket            _socket;
        private MnisMessage           _mnisMsg;
        private bool                      _isConnected;

        /*  Properties */

        public static MnisController Instance
        {
            // Created on first access; every caller, including each Mnis object, shares this
            // instance and so one socket and one message state.
            get
            {
                if (_instance == null)
                {
                    _instance = new MnisController();
                }
                return _instance;
            }
        }

        public MnisMessage Message
        {
            get { return _mnisMsg; }
            set { _mnisMsg = value; }
        }

        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
        }

        /*  Constructor   */
        private MnisController() 
        {
          _socket = new MnisSocket();
          _mnisMsg = new MnisMessage();
        }


        #region " Methods "
        /// <summary>
        /// Any failure while opening the socket is replaced by an MnisException carrying the
        /// resource message and CONNECTION_ERROR (-1); IsConnected becomes true only after the
        /// socket connect returns.
        /// </summary>
        public void Connect(String ip, int port)
        {
            try
            {
                _socket.Connect(ip, port, ResponseReceived, MNISServerFailed);
                _isConnected = true;
            }
            catch (Exception)
            {
                throw new MnisException(Resources.MSG_CAN_NOT_CONNECT, (int)Constants.MNIS_ERROR_CODE.CONNECTION_ERROR);
            }
        }

        public void SendData(byte[] cmd) 
         {
           _socket.SendData(cmd);
         }
        
        public void Disconnect()
        {
            _socket.Disconnect();
            _isConnected = false;
        }
  
        public void SendMNISControlInterfaceVersionQuery()
        {
          _mnisMsg._opCode = Constants.OpCode.MNIS_CI_VERSION_QUERY_REQ;
          // The awaited state is recorded before sending, since the reply may be parsed on the
          // read thread before SendData returns. ParseReceivedMessage compares the reply against
          // it.
          _mnisMsg._respState = Constants.ResponseState.WAITING_FOR_QUERY_RESPONSE;
          // A version query frame carries no port, so 0 is passed.
          SendData(_mnisMsg.CreateMessageByte(0));
        }

        public void SendMNISControlInterfaceKeepAliveRequest()
        {
          _mnisMsg._opCode = Constants.OpCode.MNIS_CI_KEEP_ALIVE_REQ;
          _mnisMsg._respState = Constants.ResponseState.WAITING_FOR_KEEP_ALIVE_RESPONSE;
          SendData(_mnisMsg.CreateMessageByte(0));
        }

        /// <summary>
        /// The port goes into the last two bytes of the registration frame; ParseReceivedMessage
        /// matches the reply by its sequence number.
        /// </summary>
        public void SendRSSIRegistrationRequest(ushort port)
        {
          _mnisMsg._opCode = Constants.OpCode.MNIS_CI_RSSI_REG_REQ;
          _mnisMsg._respState = Constants.ResponseState.WAITING_FOR_RSSI_REG_RESPONSE;
          SendData(_mnisMsg.CreateMessageByte(port));
        }

        public void SendRSSIDeregistrationRequest(ushort port)
        {
          _mnisMsg._opCode = Constants.OpCode.MNIS_CI_RSSI_DEREG_REQ;
          _mnisMsg._respState = Constants.ResponseState.WAITING_FOR_RSSI_DEREG_RESPONSE;
          SendData(_mnisMsg.CreateMessageByte(port));
        }
       
        /* Events handlers */
        private void ResponseReceived(byte[] response)
        {
          // Runs on the socket's read thread once for each complete frame.
          _mnisMsg.ParseReceivedMessage(response);
        }

        private void MNISServerFailed()
        {
            // No reply comes on a failed link, so a request still awaiting one stops waiting.
            _mnisMsg._respState = Constants.ResponseState.WRONG_ANSWER;
            if(MNISFailedHandler != null)
            MNISFailedHandler.Invoke();
        }
        #endregion
    }
}
