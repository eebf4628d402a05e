namespace ProComm.DDF
{
    /// <summary>
    /// An EEP profile: RORG, FUNC and TYPE, with the catalogue's description.
    /// </summary>
    public struct EepStruct
    {
        public byte Rorg;
        public byte Func;
        public byte Type;
        public string Description;
    }

    public struct MinMaxStruct
    {
        public int Min;
        public int Max;
    }

    public struct EnumValueStruct
    {
        public byte Index;
        public string Description;
    }

    /// <summary>
    /// One value of an enumerated parameter.
    /// </summary>
    public struct EnumListStruct
    {
        public EnumValueStruct EnumValue;
    }
}
