/*
 * Defines a protobuf-net message that holds one required int, gift, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBuyPhoneSellGift1523")]
  public partial class CBuyPhoneSellGift1523 : global::ProtoBuf.IExtensible
  {
    public CBuyPhoneSellGift1523() {}
    
    /// <summary>
    /// Required, so a gift of 0 is still sent, as bytes 08 00, rather than omitted; a negative
    /// value takes ten varint bytes.
    /// </summary>
    private int _gift;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gift
    {
      get { return _gift; }
      set { _gift = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
