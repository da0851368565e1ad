/*
 * Gathers a required type integer and three repeated nested-message lists for protobuf-net;
 * rankInfo uses UnionBattlePointRank while type1List and type2List share UnionBattleCreateInfo,
 * and each list element travels as its own length-prefixed entry under its tag.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReponseUnionBattleTowerCreateResultMsg2252")]
  public partial class SReponseUnionBattleTowerCreateResultMsg2252 : global::ProtoBuf.IExtensible
  {
    public SReponseUnionBattleTowerCreateResultMsg2252() {}
    
    /// <summary>
    /// Like the other lists here, it is created once and never replaced, so callers fill it with
    /// Add rather than assignment; absent tags leave it empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionBattlePointRank> _rankInfo = new global::System.Collections.Generic.List<UnionBattlePointRank>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionBattlePointRank> rankInfo
    {
      get { return _rankInfo; }
    }
  
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// type1List and type2List use the same element type but distinct tags 3 and 4, so swapping
    /// their tag numbers would silently exchange their contents for peers built against the current
    /// layout.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionBattleCreateInfo> _type1List = new global::System.Collections.Generic.List<UnionBattleCreateInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"type1List", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionBattleCreateInfo> type1List
    {
      get { return _type1List; }
    }
  
    private readonly global::System.Collections.Generic.List<UnionBattleCreateInfo> _type2List = new global::System.Collections.Generic.List<UnionBattleCreateInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"type2List", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionBattleCreateInfo> type2List
    {
      get { return _type2List; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
