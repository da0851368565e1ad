/*
 * Protobuf-net contract carrying one required integer, pos, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqLevelUpEquipSoulMsg1622")]
  public partial class CReqLevelUpEquipSoulMsg1622 : global::ProtoBuf.IExtensible
  {
    public CReqLevelUpEquipSoulMsg1622() {}
    
    private int _pos;
    /// <summary>
    /// A negative pos is a legal int but takes ten varint bytes, since TwosComplement sign-extends
    /// to 64 bits; 0 is still written because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
