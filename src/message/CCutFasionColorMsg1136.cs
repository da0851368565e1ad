/*
 * Carries three required integers under tags 1 to 3 in a protobuf-net contract. All three are
 * always serialized, so even a default-constructed instance encodes as six bytes: 0x08 0x00 0x10
 * 0x00 0x18 0x00.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCutFasionColorMsg1136")]
  public partial class CCutFasionColorMsg1136 : global::ProtoBuf.IExtensible
  {
    public CCutFasionColorMsg1136() {}
    
    private int _colorId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"colorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int colorId
    {
      get { return _colorId; }
      set { _colorId = value; }
    }
    /// <summary>
    /// This is tag 2 on the wire. The contract matches fields by tag number, not by member
    /// position, so changing the number changes the wire format for this field.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
