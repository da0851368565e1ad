/*
 * Protobuf-net contract of two required ints, a model id and a count. Both are written even when
 * 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ItemInfo")]
  public partial class ItemInfo : global::ProtoBuf.IExtensible
  {
    public ItemInfo() {}
    
    private int _itemModelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemModelId
    {
      get { return _itemModelId; }
      set { _itemModelId = value; }
    }
    private int _itemNum;
    /// <summary>
    /// The count is a signed int with no guard, so zero or negative counts are carried unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemNum
    {
      get { return _itemNum; }
      set { _itemNum = value; }
    }
    /// <summary>
    /// Keeps unknown tags for re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
