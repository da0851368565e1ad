/*
 * Carries four required varint ints, battleRelation, marker, roleId and spriteType, under tags 1
 * to 4, with no nested data. Every field is written on each serialization, so the smallest
 * encoding is eight bytes, two per field.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSeizeFlagRoleFlagChangeMsg2798")]
  public partial class SSeizeFlagRoleFlagChangeMsg2798 : global::ProtoBuf.IExtensible
  {
    public SSeizeFlagRoleFlagChangeMsg2798() {}
    
    /// <summary>
    /// Key 0x08; under TwosComplement a negative value takes ten varint bytes.
    /// </summary>
    private int _battleRelation;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleRelation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleRelation
    {
      get { return _battleRelation; }
      set { _battleRelation = value; }
    }
    private int _marker;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"marker", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int marker
    {
      get { return _marker; }
      set { _marker = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Key 0x20, so a spriteType of 2 encodes as 20 02.
    /// </summary>
    private int _spriteType;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"spriteType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteType
    {
      get { return _spriteType; }
      set { _spriteType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
