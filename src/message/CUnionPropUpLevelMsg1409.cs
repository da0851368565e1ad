/*
 * Carries a single required integer, technology, as protobuf field 1 in varint form.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnionPropUpLevelMsg1409")]
  public partial class CUnionPropUpLevelMsg1409 : global::ProtoBuf.IExtensible
  {
    public CUnionPropUpLevelMsg1409() {}
    
    /// <summary>
    /// Always written; technology = 2 encodes as 0x08 0x02, and any value outside 0 to 127 needs
    /// more than one byte.
    /// </summary>
    private int _technology;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"technology", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int technology
    {
      get { return _technology; }
      set { _technology = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
