/*
 * Carries one integer, spriteId, as field 1 of the protobuf-net contract CGetOnCarSpriteMsg449;
 * unrecognized incoming fields are stored in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetOnCarSpriteMsg449")]
  public partial class CGetOnCarSpriteMsg449 : global::ProtoBuf.IExtensible
  {
    public CGetOnCarSpriteMsg449() {}
    
    /// <summary>
    /// Required, so it is written even when 0. It is encoded as a two's-complement varint, one byte
    /// for 0 to 127 and ten bytes for any negative value.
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
