/*
 * Holds the op codes, reply states, error codes and fixed values used by MnisMessage and
 * MnisController.
 */
namespace Garlevik.Mnis.Util
{
  public static class Constants
  {
    /*  Message Struct   */
    public enum OpCode : int
    {
      /// <summary>
      /// Each response code is its request code plus one; every value fits the single op code byte
      /// of a frame.
      /// </summary>
      MNIS_CI_VERSION_QUERY_REQ   = 0x80,
      MNIS_CI_VERSION_QUERY_RESP  = 0x81,
      
      MNIS_CI_KEEP_ALIVE_REQ      = 0x82,      
      MNIS_CI_KEEP_ALIVE_RESP     = 0x83,
      
      MNIS_CI_RSSI_REG_REQ        = 0x84,
      MNIS_CI_RSSI_REG_RESP       = 0x85,
      
      MNIS_CI_RSSI_DEREG_REQ      = 0x86,
      MNIS_CI_RSSI_DEREG_RESP     = 0x87
    }

    public enum ResponseState : int
    {
      /// <summary>
      /// WAITING values name the reply a request expects; ParseReceivedMessage moves them to
      /// ANSWERED or WRONG_ANSWER.
      /// </summary>
      WAITING_FOR_QUERY_RESPONSE        = 0x10,
      WAITING_FOR_KEEP_ALIVE_RESPONSE   = 0x11,
      WAITING_FOR_RSSI_REG_RESPONSE     = 0x12,
      WAITING_FOR_RSSI_DEREG_RESPONSE   = 0x13,
      ANSWERED                          = 0x20,
      WRONG_ANSWER                      = 0x30
    }

    public enum MNIS_ERROR_CODE: int
    {
      /* Connection error */
      CONNECTION_ERROR              = -1,
      PORT_REGISTRATION             = -2,
      PORT_DEREGISTRATION           = -3
    }

    /// <summary>
    /// A version query sends both, current at offsets 7 to 8 and oldest at 9 to 10.
    /// </summary>
    public const short    CurrentControlInterfaceVersion = 1;
    public const short    OldestControlInterfaceVersion  = 1;
    public const ushort   LRRPPort = 4001;
  }
}
