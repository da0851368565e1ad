/*
 * Three required varint integers, fromIndex (1), toIndex (2) and unionId (3), make up this
 * protobuf-net message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnionRelationshipMsg1090")]
  public partial class CUnionRelationshipMsg1090 : global::ProtoBuf.IExtensible
  {
    public CUnionRelationshipMsg1090() {}
    
    /// <summary>
    /// Each is written even when 0; fromIndex = 0, toIndex = 20, unionId = 9 yields 0x08 0x00 0x10
    /// 0x14 0x18 0x09.
    /// </summary>
    private int _fromIndex;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"fromIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fromIndex
    {
      get { return _fromIndex; }
      set { _fromIndex = value; }
    }
    private int _toIndex;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"toIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int toIndex
    {
      get { return _toIndex; }
      set { _toIndex = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// Stores unrecognized fields so they survive being read and written again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
