/*
 * Builds request frames and parses reply frames of the MNIS control interface, keeping the state
 * that ties them together. Each frame starts with a two-byte big-endian length counting the bytes
 * after it, then a one-byte op code and, except for keep-alive, a four-byte sequence number.
 * CreateMessageByte encodes the request named by _opCode; ParseReceivedMessage decodes a reply,
 * checks it against the awaited state and sequence number, and sets ANSWERED and advances the
 * number on a match, otherwise WRONG_ANSWER.
 */
using System;
using System.Linq;
using System.Text;
using Garlevik.Mnis.Util;

namespace Garlevik.Mnis.Model
{
  public class MnisMessage
  {
    /**
      Members
    **/
    public Constants.OpCode _opCode;
    /// <summary>
    /// Set by the controller before each send and replaced by ParseReceivedMessage; it stays at a
    /// WAITING value until a reply or a link failure arrives.
    /// </summary>
    public Constants.ResponseState _respState;
    /// <summary>
    /// Starts at 0 and grows by one only when a reply echoing it is accepted, so the request after
    /// an unanswered one reuses the same number.
    /// </summary>
    private uint   _seqNumber;         
    private ushort _oldVersion;
    private ushort _curVersion;                        
    public byte _swMajorVersion;                    
    public byte _swMinorVersion;                    
    public ushort _swRevisionVersion;  
    public byte _regDeregStatus;       

    /*
     * Create OpCode Request + Parameters
     */
    public byte[] CreateMessageByte(ushort port)
    {
      byte[] frame;

      switch (_opCode)
	    {

        case (Constants.OpCode.MNIS_CI_VERSION_QUERY_REQ) :
        {
          // 11 bytes: length 9 (op code, sequence number, current version, oldest version), then
          // those fields.
          frame = new byte[11];

          frame[0] = 0;
          frame[1] = 9;
          frame[2] = (byte)_opCode;

          // BitConverter uses host byte order; the reverse gives big-endian on a little-endian
          // host, e.g. sequence 5 becomes 00 00 00 05 at offsets 3 to 6.
          byte[] seqByte = BitConverter.GetBytes(_seqNumber);
          Array.Reverse(seqByte, 0, 4);
          Array.Copy(seqByte, 0, frame, 3, 4);

          byte[] curversionByte = BitConverter.GetBytes(Constants.CurrentControlInterfaceVersion);
          Array.Reverse(curversionByte, 0, 2);
          Array.Copy(curversionByte, 0, frame, 7, 2);
          
          byte[] oldversionByte = BitConverter.GetBytes(Constants.OldestControlInterfaceVersion);
          Array.Reverse(oldversionByte, 0, 2);
          Array.Copy(oldversionByte, 0, frame, 9, 2);
          
        }
          break;
        case (Constants.OpCode.MNIS_CI_KEEP_ALIVE_REQ) :
        {
          // Only the length 1 and the op code, with no sequence number.
          frame = new byte[3];

          frame[0] = 0;
          frame[1] = 1;
          frame[2] = (byte)_opCode;
         
        }
          break;
         
        case (Constants.OpCode.MNIS_CI_RSSI_REG_REQ) :
        {
          frame = new byte[9];

          frame[0] = 0;
          frame[1] = 7;
          frame[2] = (byte)_opCode;
          
          byte[] seqByte = BitConverter.GetBytes(_seqNumber);
          Array.Reverse(seqByte, 0, 4);
          Array.Copy(seqByte, 0, frame, 3, 4);
          
          // Port 4001 (0x0FA1) is written as 0F A1 at offsets 7 and 8; length 7 covers op code,
          // sequence number and port.
          byte[] lrrpPort = BitConverter.GetBytes(port);
          Array.Reverse(lrrpPort, 0, 2);
          Array.Copy(lrrpPort, 0, frame, 7, 2);
         
        }
          break;
        case (Constants.OpCode.MNIS_CI_RSSI_DEREG_REQ) :
        {
          frame = new byte[9];

          frame[0] = 0;
          frame[1] = 7;
          frame[2] = (byte)_opCode;
          
          byte[] seqByte = BitConverter.GetBytes(_seqNumber);
          Array.Reverse(seqByte, 0, 4);
          Array.Copy(seqByte, 0, frame, 3, 4);
          
          
          byte[] lrrpPort = BitConverter.GetBytes(port);
          Array.Reverse(lrrpPort, 0, 2);
          Array.Copy(lrrpPort, 0, frame, 7, 2);
         
        }
          break;
        default:
          frame = new byte[50];
          break;
      }
      return frame;
    }

    public void ParseReceivedMessage(byte[] msgbyte)
    {
      // The op code at offset 2 replaces _opCode, so after a reply _opCode holds the response code
      // until the next request sets it again.
      _opCode = (Constants.OpCode)msgbyte[2];
      uint seqNumber;

      switch (_opCode)
      {
        case Constants.OpCode.MNIS_CI_VERSION_QUERY_RESP:
          {
            try
            {
              // Fields are reversed in place in the array passed in, turning big-endian wire order
              // into host order before BitConverter reads them; a frame too short for these
              // offsets throws and counts as a wrong answer.
              Array.Reverse(msgbyte, 3, 4);
              seqNumber= (uint)BitConverter.ToInt32(msgbyte, 3);

              Array.Reverse(msgbyte, 7, 2);
              _curVersion= (ushort)BitConverter.ToInt16(msgbyte, 7);

              Array.Reverse(msgbyte, 9, 2);
              _oldVersion= (ushort)BitConverter.ToInt16(msgbyte, 9);
              
              _swMajorVersion = msgbyte[11];
              _swMinorVersion = msgbyte[12];
              
              Array.Reverse(msgbyte, 13, 2);
              _swRevisionVersion = BitConverter.ToUInt16(msgbyte, 13);

              // Counts only if a version query was awaited and the reply echoes the current
              // sequence number.
              if (_respState == Constants.ResponseState.WAITING_FOR_QUERY_RESPONSE
                  && seqNumber == _seqNumber)
              {
                _respState = Constants.ResponseState.ANSWERED;
                _seqNumber++;
              }
              else
              {
                _respState = Constants.ResponseState.WRONG_ANSWER;
              }
            }
            catch (Exception)
            {
              _respState = Constants.ResponseState.WRONG_ANSWER;
            }
          }
        break;

        case Constants.OpCode.MNIS_CI_KEEP_ALIVE_RESP:
          {
            try
            {
              // A keep-alive reply has no sequence number to check, so the number does not
              // advance.
              if (_respState == Constants.ResponseState.WAITING_FOR_KEEP_ALIVE_RESPONSE)
              {
                _respState = Constants.ResponseState.ANSWERED;
              }
              else
              {
                _respState = Constants.ResponseState.WRONG_ANSWER;
              }
            }
            catch (Exception)
            {
               _respState = Constants.ResponseState.WRONG_ANSWER;
            }
          }
        break;

        case Constants.OpCode.MNIS_CI_RSSI_REG_RESP:
          {
            try
            {

              Array.Reverse(msgbyte, 3, 4);
              seqNumber = (uint)BitConverter.ToInt32(msgbyte, 3);
              // Offset 7 holds the status byte, kept for callers to read.
              _regDeregStatus = msgbyte[7];

              if (_respState == Constants.ResponseState.WAITING_FOR_RSSI_REG_RESPONSE
                  && seqNumber == _seqNumber)
              {
                _respState = Constants.ResponseState.ANSWERED;
                _seqNumber++;
              }
              else
              {
                _respState = Constants.ResponseState.WRONG_ANSWER;
              }
            }
            catch (Exception)
            {
              _respState = Constants.ResponseState.WRONG_ANSWER;
            }
          }
        break;

        case Constants.OpCode.MNIS_CI_RSSI_DEREG_RESP:
          {
            try
            {
              Array.Reverse(msgbyte, 3, 4);
              seqNumber = (uint)BitConverter.ToInt32(msgbyte, 3);
              _regDeregStatus = msgbyte[7];

              if (_respState == Constants.ResponseState.WAITING_FOR_RSSI_DEREG_RESPONSE
                  && seqNumber == _seqNumber)
              {
                _respState = Constants.ResponseState.ANSWERED;
                _seqNumber++;
              }
              else
              {
                _respState = Constants.ResponseState.WRONG_ANSWER;
              }
            }
            catch (Exception)
            {
              _respState = Constants.ResponseState.WRONG_ANSWER;
            }
          }
        break;

        // Any other op code, including an echoed request code, is a wrong answer.
        default:
           _respState = Constants.ResponseState.WRONG_ANSWER;
           break;
      }
    }
  }
}
