/*
 * Groups four required ints into the protobuf-net contract CReqBuyContributionBattleItemMsg2253:
 * itemId, itemNum, shopType and type, at tags 1 to 4. Each one is written even when 0, so a fresh
 * instance still sends all four fields. Unknown fields read from the wire are kept in the
 * extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqBuyContributionBattleItemMsg2253")]
  public partial class CReqBuyContributionBattleItemMsg2253 : global::ProtoBuf.IExtensible
  {
    public CReqBuyContributionBattleItemMsg2253() {}
    
    private int _itemId;
    /// <summary>
    /// Tags 1 to 4 fix each field's wire identity; swapping or reusing a number would make peers
    /// read itemNum as itemId, for example.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _itemNum;
    /// <summary>
    /// Encoded as a two's-complement varint, so an itemNum of 5 takes one byte and -1 takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemNum
    {
      get { return _itemNum; }
      set { _itemNum = value; }
    }
    private int _shopType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int shopType
    {
      get { return _shopType; }
      set { _shopType = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
