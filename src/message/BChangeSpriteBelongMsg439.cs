/*
 * Carries a sprite id, a type and a value as three required varints in a protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BChangeSpriteBelongMsg439")]
  public partial class BChangeSpriteBelongMsg439 : global::ProtoBuf.IExtensible
  {
    public BChangeSpriteBelongMsg439() {}
    
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _value;
    /// <summary>
    /// Tag 3 gives tag byte 0x18; a value of 5 is sent as 0x18 0x05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      // The property is called value, so the value on the right is the implicit setter argument,
      // not the property itself.
      set { _value = value; }
    }
    /// <summary>
    /// Holds unknown fields for round-tripping.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
