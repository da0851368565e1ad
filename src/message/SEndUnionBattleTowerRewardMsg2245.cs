/*
 * Groups a required battleResult, two repeated UnionBattleRankInfo lists, a long useTime and a
 * winUnionId into one protobuf-net message. The scalar fields are IsRequired, so they are written
 * even when zero. The two lists are read-only and are filled in place during deserialisation.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEndUnionBattleTowerRewardMsg2245")]
  public partial class SEndUnionBattleTowerRewardMsg2245 : global::ProtoBuf.IExtensible
  {
    public SEndUnionBattleTowerRewardMsg2245() {}
    
    private int _battleResult;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleResult
    {
      get { return _battleResult; }
      set { _battleResult = value; }
    }
    /// <summary>
    /// Never null. The list has no setter, so protobuf-net adds decoded entries to this same
    /// instance, and each entry is sent as its own field 2 record.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionBattleRankInfo> _enemyRankList = new global::System.Collections.Generic.List<UnionBattleRankInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"enemyRankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionBattleRankInfo> enemyRankList
    {
      get { return _enemyRankList; }
    }
  
    /// <summary>
    /// Handled the same way as enemyRankList but under field 3, so the two lists stay apart on the
    /// wire even though both hold UnionBattleRankInfo.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionBattleRankInfo> _ownerRankList = new global::System.Collections.Generic.List<UnionBattleRankInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"ownerRankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionBattleRankInfo> ownerRankList
    {
      get { return _ownerRankList; }
    }
  
    /// <summary>
    /// Encoded as a 64-bit varint: any non-negative value up to 2^63-1 fits in at most nine bytes
    /// plus the key.
    /// </summary>
    private long _useTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"useTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long useTime
    {
      get { return _useTime; }
      set { _useTime = value; }
    }
    private int _winUnionId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"winUnionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int winUnionId
    {
      get { return _winUnionId; }
      set { _winUnionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
