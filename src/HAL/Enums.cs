namespace ProComm.HAL
{
    /// <summary>
    /// ESP3 packet types.
    /// </summary>
    public enum PacketType : byte
    {
        IGNORE = 0,
        RADIO_ERP1 = 1,
        RESPONSE = 2,
        REMOTE_MAN_COMMAND = 7
    }

    public enum PacketReturn
    {
        Ok = 0,
        LengthError
    }

    /// <summary>
    /// What a received telegram was recognised as.
    /// </summary>
    public enum Data_Type
    {
        NOT_DEFINED,
        LEARN_4BS,
        DATA_UTE,
        RemanSignal,
        GET_VERSION_RESPONSE,
        GET_BASE_ID_RESPONSE,
        GET_PRODUCT_ID_RESPONSE,
        GET_DEVICE_CONFIGURATION_RESPONSE,
        GET_LINK_TABLE_RESPONSE,
        GET_LINK_TABLE_METADATA_RESPONSE,
        REMOTE_COMMISSIONING_ACKNOWLEDGE
    }

    /// <summary>
    /// Function numbers of the remote management answers.
    /// </summary>
    public enum RPC_Func_Code : ushort
    {
        REMOTE_COMMISSIONING_ACKNOWLEDGE = 0x240,
        GET_LINK_TABLE_METADATA_RESPONSE = 0x810,
        GET_LINK_TABLE_RESPONSE = 0x811,
        GET_PRODUCT_ID_RESPONSE = 0x827,
        GET_DEVICE_CONFIGURATION_RESPONSE = 0x830
    }
}
