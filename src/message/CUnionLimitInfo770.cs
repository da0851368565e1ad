/*
 * Holds a required bool isAutoJoin (field 1) and the required integers limitLevel (field 2) and
 * unionId (field 3) for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnionLimitInfo770")]
  public partial class CUnionLimitInfo770 : global::ProtoBuf.IExtensible
  {
    public CUnionLimitInfo770() {}
    
    /// <summary>
    /// A bool goes out as a one-byte varint, 0 or 1, so isAutoJoin = true with limitLevel = 30 and
    /// unionId = 4 serializes as 0x08 0x01 0x10 0x1E 0x18 0x04.
    /// </summary>
    private bool _isAutoJoin;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isAutoJoin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isAutoJoin
    {
      get { return _isAutoJoin; }
      set { _isAutoJoin = value; }
    }
    private int _limitLevel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"limitLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int limitLevel
    {
      get { return _limitLevel; }
      set { _limitLevel = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
