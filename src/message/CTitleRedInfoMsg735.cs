/*
 * Wraps one required integer, titleId, as protobuf field 1; it is written as a varint even when 0,
 * giving 0x08 0x00.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTitleRedInfoMsg735")]
  public partial class CTitleRedInfoMsg735 : global::ProtoBuf.IExtensible
  {
    public CTitleRedInfoMsg735() {}
    
    private int _titleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int titleId
    {
      get { return _titleId; }
      set { _titleId = value; }
    }
    /// <summary>
    /// Created only when protobuf-net has to store unrecognized fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
