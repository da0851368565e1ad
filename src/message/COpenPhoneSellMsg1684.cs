/*
 * Holds one required int, phoneSellGiftId, as protobuf field 1. Unknown fields are kept in the
 * extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenPhoneSellMsg1684")]
  public partial class COpenPhoneSellMsg1684 : global::ProtoBuf.IExtensible
  {
    public COpenPhoneSellMsg1684() {}
    
    private int _phoneSellGiftId;
    /// <summary>
    /// Because it is required, phoneSellGiftId is written even when it is 0. As a TwosComplement
    /// varint, a negative value takes 10 bytes instead of 1 to 5.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"phoneSellGiftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int phoneSellGiftId
    {
      get { return _phoneSellGiftId; }
      set { _phoneSellGiftId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
