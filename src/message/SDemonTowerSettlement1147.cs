/*
 * Bundles three repeated nested-message lists, awards, occupyWarFlags and rankList at tags 1 to 3,
 * into a protobuf-net contract with no scalar fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDemonTowerSettlement1147")]
  public partial class SDemonTowerSettlement1147 : global::ProtoBuf.IExtensible
  {
    public SDemonTowerSettlement1147() {}
    
    /// <summary>
    /// None of the three lists is marked required, so any of them may arrive with zero items.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DemonTowerSettlementAward> _awards = new global::System.Collections.Generic.List<DemonTowerSettlementAward>();
    [global::ProtoBuf.ProtoMember(1, Name=@"awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DemonTowerSettlementAward> awards
    {
      get { return _awards; }
    }
  
    /// <summary>
    /// Like the other lists here, it is readonly with a getter only, so callers fill it with Add
    /// rather than assigning a new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<OccupyWarFlag> _occupyWarFlags = new global::System.Collections.Generic.List<OccupyWarFlag>();
    [global::ProtoBuf.ProtoMember(2, Name=@"occupyWarFlags", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<OccupyWarFlag> occupyWarFlags
    {
      get { return _occupyWarFlags; }
    }
  
    private readonly global::System.Collections.Generic.List<DemonTowerSettlementRankList> _rankList = new global::System.Collections.Generic.List<DemonTowerSettlementRankList>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DemonTowerSettlementRankList> rankList
    {
      get { return _rankList; }
    }
  
    /// <summary>
    /// Holds fields from the stream whose tags this class does not declare. GetExtensionObject
    /// below creates it lazily, and only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
