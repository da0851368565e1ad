/*
 * Holds a required int battleResult under tag 1, an optional SeizeFlagRankInfo myself under tag 2
 * and a repeated SeizeFlagRankInfo list rankListInfos under tag 3. myself is separate from the
 * list, and nothing here requires it to appear among rankListInfos.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSeizeFlagBattleEndRankListMsg2788")]
  public partial class SSeizeFlagBattleEndRankListMsg2788 : global::ProtoBuf.IExtensible
  {
    public SSeizeFlagBattleEndRankListMsg2788() {}
    
    private int _battleResult;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleResult
    {
      get { return _battleResult; }
      set { _battleResult = value; }
    }
    /// <summary>
    /// Null by default and left out on write when null, so readers should check it before use.
    /// </summary>
    private SeizeFlagRankInfo _myself = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"myself", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SeizeFlagRankInfo myself
    {
      get { return _myself; }
      set { _myself = value; }
    }
    /// <summary>
    /// Submessages keyed 0x1A, read in wire order; the list itself is never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SeizeFlagRankInfo> _rankListInfos = new global::System.Collections.Generic.List<SeizeFlagRankInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rankListInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SeizeFlagRankInfo> rankListInfos
    {
      get { return _rankListInfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
