/*
 * Carries one required int, warSpriteId, as protobuf field 1. Unrecognized fields are kept in
 * extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPetWarSpriteBackViewMsg2334")]
  public partial class CPetWarSpriteBackViewMsg2334 : global::ProtoBuf.IExtensible
  {
    public CPetWarSpriteBackViewMsg2334() {}
    
    private int _warSpriteId;
    /// <summary>
    /// Because it is required, warSpriteId is always written, even at 0. As a plain varint, a
    /// negative value takes 10 bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"warSpriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int warSpriteId
    {
      get { return _warSpriteId; }
      set { _warSpriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
