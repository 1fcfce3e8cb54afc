namespace Garlevik.Xcmp.Messages
{
    /// <summary>
    /// Wire codes for the data protocol. 255 is used for none.
    /// </summary>
    public enum DataProtocol : byte
    {
        Lrrp = 0,
        Tmp = 32,
        TP = 48,
        RawData = 80,
        RawDataHID = 82,
        IPV4_RawData = 83,
        CsbkRawDataBroadcast = 84,
        DmrCsbkData = 112,
        DmrMessageData = 128,
        BT_SPP_RawData = 145,
        BT_Control = 151,
        None = 255
    }

    /// <summary>
    /// Wire codes. The interrupt states share the 32–35 range.
    /// </summary>
    public enum DataSessionState : byte
    {
        Unit = 2,
        UnitTransmitSuccess = 3,
        UnitTransmitFailure = 4,
        Start = 16,
        End = 17,
        InterruptInProgress = 32,
        InterruptDenied = 33,
        InterruptUnable = 34,
        InterruptChannelClear = 35
    }

    /// <summary>
    /// 5 is absent. Start and End match DataSessionState Start and End (16 and 17).
    /// </summary>
    public enum DataTransferFunction : byte
    {
        SingleDataUnit = 1,
        PriorityDataUnit = 2,
        ImmediateDataUnit = 3,
        SingleUnbufferedDataUnit = 4,
        ImmediateUnbufferedDataUnit = 6,
        DataSessionStart = 16,
        DataSessionEnd = 17
    }

    /// <summary>
    /// Message types carried in flashing payloads. 9 and 10 are not defined.
    /// </summary>
    public enum GobFlashMessageType : byte
    {
        HEX_data = 1,
        Flash_Success = 2,
        Flash_Fail = 3,
        Update_App_Begin_Addr = 4,
        Update_App_Begin_Addr_Ack = 5,
        Update_App_Begin_Addr_Nack = 6,
        Query_App_Type = 7,
        Query_App_Type_Rsp = 8,
        Lock_Page = 11,
        Lock_Page_Ack = 12,
        Unlock_Page = 13,
        UnLock_Page_Ack = 14,
        FactoryTest = 15
    }

}
