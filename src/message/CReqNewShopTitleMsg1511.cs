/*
 * Protobuf-net contract carrying one required integer, buyType, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqNewShopTitleMsg1511")]
  public partial class CReqNewShopTitleMsg1511 : global::ProtoBuf.IExtensible
  {
    public CReqNewShopTitleMsg1511() {}
    
    private int _buyType;
    /// <summary>
    /// Required, so buyType is written even at 0; values from 0 to 127 fit in one varint byte, and
    /// 128 needs two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"buyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buyType
    {
      get { return _buyType; }
      set { _buyType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
