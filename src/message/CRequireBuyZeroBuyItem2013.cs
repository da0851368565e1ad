/*
 * Protobuf-net request contract carrying one int, dataid, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequireBuyZeroBuyItem2013")]
  public partial class CRequireBuyZeroBuyItem2013 : global::ProtoBuf.IExtensible
  {
    public CRequireBuyZeroBuyItem2013() {}
    
    private int _dataid;
    /// <summary>
    /// Required, so dataid is always written, including 0. As a twos-complement varint, a negative
    /// dataid takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dataid
    {
      get { return _dataid; }
      set { _dataid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
