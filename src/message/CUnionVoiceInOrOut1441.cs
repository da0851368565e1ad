/*
 * Carries one required integer, vtype, as protobuf field 1 with varint encoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnionVoiceInOrOut1441")]
  public partial class CUnionVoiceInOrOut1441 : global::ProtoBuf.IExtensible
  {
    public CUnionVoiceInOrOut1441() {}
    
    /// <summary>
    /// Always serialized, even at 0; vtype = 1 gives 0x08 0x01, and a negative value takes ten
    /// bytes.
    /// </summary>
    private int _vtype;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"vtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vtype
    {
      get { return _vtype; }
      set { _vtype = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
