/*
 * Pairs two required integers, num and organModelId, in a protobuf-net contract. Both are emitted
 * on every serialization even when zero, and unknown fields are retained in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OccupyWarFlag")]
  public partial class OccupyWarFlag : global::ProtoBuf.IExtensible
  {
    public OccupyWarFlag() {}
    
    /// <summary>
    /// Field 1 is written as key 0x08 followed by the varint, so a value of 3 encodes as 0x08 0x03.
    /// </summary>
    private int _num;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private int _organModelId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"organModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int organModelId
    {
      get { return _organModelId; }
      set { _organModelId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
