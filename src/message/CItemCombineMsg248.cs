/*
 * Protobuf-net contract with two required integers, isUseadd and itemId; neither is range-checked
 * here.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CItemCombineMsg248")]
  public partial class CItemCombineMsg248 : global::ProtoBuf.IExtensible
  {
    public CItemCombineMsg248() {}
    
    /// <summary>
    /// Any int is accepted and sent; because the field is required, 0 is still written under key
    /// 08.
    /// </summary>
    private int _isUseadd;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isUseadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isUseadd
    {
      get { return _isUseadd; }
      set { _isUseadd = value; }
    }
    /// <summary>
    /// Tag 2 uses key 10, so isUseadd 1 with itemId 300 encodes as 08 01 10 AC 02.
    /// </summary>
    private int _itemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
