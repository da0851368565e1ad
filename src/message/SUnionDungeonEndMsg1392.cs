namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionDungeonEndMsg1392")]
  public partial class SUnionDungeonEndMsg1392 : global::ProtoBuf.IExtensible
  {
    public SUnionDungeonEndMsg1392() {}
    
    /// <summary>
    /// This list is readonly and never null. Deserializing into an instance that already holds data
    /// merges, so new entries are added to the ones already in the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AtInstanceDropItems> _auctionAwards = new global::System.Collections.Generic.List<AtInstanceDropItems>();
    [global::ProtoBuf.ProtoMember(1, Name=@"auctionAwards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AtInstanceDropItems> auctionAwards
    {
      get { return _auctionAwards; }
    }
  
    /// <summary>
    /// This list is kept separate from auctionAwards, and this class does not check for overlap
    /// between the two.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AtInstanceDropItems> _ownerAwards = new global::System.Collections.Generic.List<AtInstanceDropItems>();
    [global::ProtoBuf.ProtoMember(2, Name=@"ownerAwards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AtInstanceDropItems> ownerAwards
    {
      get { return _ownerAwards; }
    }
  
    private float _rewardRatio;
    /// <summary>
    /// FixedSize writes the ratio as exactly four bytes, so 0.25 and 1000.0 take the same space.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rewardRatio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float rewardRatio
    {
      get { return _rewardRatio; }
      set { _rewardRatio = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
