/*
 * Describes one auction as three required ints under tags 1 to 3, each written by protobuf-net
 * even when it is zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionDragonWarAuctionInfo")]
  public partial class UnionDragonWarAuctionInfo : global::ProtoBuf.IExtensible
  {
    public UnionDragonWarAuctionInfo() {}
    
    /// <summary>
    /// The code fixes no unit or epoch for this value, and as an int32 it cannot go beyond
    /// 2147483647.
    /// </summary>
    private int _endTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private int _auctionState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"auctionState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int auctionState
    {
      get { return _auctionState; }
      set { _auctionState = value; }
    }
    private int _auctionDragonId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"auctionDragonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int auctionDragonId
    {
      get { return _auctionDragonId; }
      set { _auctionDragonId = value; }
    }
    /// <summary>
    /// Keeps unread fields so they are re-emitted when this message is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
