/*
 * Holds a single required integer, spriteId, as protobuf field 1, serialized even when zero. The
 * extension slot keeps any fields the contract does not declare.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOperateInterruptOrganMsg435")]
  public partial class SOperateInterruptOrganMsg435 : global::ProtoBuf.IExtensible
  {
    public SOperateInterruptOrganMsg435() {}
    
    /// <summary>
    /// Encoded as a plain int32 varint, so a negative value takes ten bytes on the wire.
    /// </summary>
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
