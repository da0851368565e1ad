/*
 * A protobuf-net contract with two required fields, a bool redPointFlag (1) and an int type (2),
 * both written on every serialization even when false or 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SServerOpenOperationNotice1949")]
  public partial class SServerOpenOperationNotice1949 : global::ProtoBuf.IExtensible
  {
    public SServerOpenOperationNotice1949() {}
    
    /// <summary>
    /// Encoded as a varint 0 or 1 under the Default data format.
    /// </summary>
    private bool _redPointFlag;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"redPointFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool redPointFlag
    {
      get { return _redPointFlag; }
      set { _redPointFlag = value; }
    }
    /// <summary>
    /// TwosComplement varint; negative values take ten bytes on the wire.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
