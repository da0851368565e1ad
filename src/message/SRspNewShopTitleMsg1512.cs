/*
 * Pairs a required int buyType under tag 1 with a repeated int list title under tag 2; the list
 * exists from construction and has no setter.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspNewShopTitleMsg1512")]
  public partial class SRspNewShopTitleMsg1512 : global::ProtoBuf.IExtensible
  {
    public SRspNewShopTitleMsg1512() {}
    
    private int _buyType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"buyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buyType
    {
      get { return _buyType; }
      set { _buyType = value; }
    }
    /// <summary>
    /// Each title value is encoded separately as key 0x10 plus a varint, so {7, 9} becomes 10 07 10
    /// 09, and an empty list adds no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _title = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> title
    {
      get { return _title; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
