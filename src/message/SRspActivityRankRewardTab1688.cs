/*
 * Carries a required bool and a repeated list of SimpleActivityRankRewardTab for protobuf-net; the
 * bool is always sent while an empty list adds nothing, so the two can be checked separately by
 * the reader.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspActivityRankRewardTab1688")]
  public partial class SRspActivityRankRewardTab1688 : global::ProtoBuf.IExtensible
  {
    public SRspActivityRankRewardTab1688() {}
    
    private bool _exist;
    /// <summary>
    /// False is still written as tag 8 and value 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"exist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool exist
    {
      get { return _exist; }
      set { _exist = value; }
    }
    /// <summary>
    /// Never null; reading into an object that already holds tabs appends the new ones after them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SimpleActivityRankRewardTab> _tabData = new global::System.Collections.Generic.List<SimpleActivityRankRewardTab>();
    [global::ProtoBuf.ProtoMember(2, Name=@"tabData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SimpleActivityRankRewardTab> tabData
    {
      get { return _tabData; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
