/*
 * Declares a protobuf-net contract holding one optional InvadeRankInfo, ownerInfo, and two
 * repeated lists of the same type, playerInfos and unionInfos, under tags 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateFightRankInfoMsg1438")]
  public partial class SUpdateFightRankInfoMsg1438 : global::ProtoBuf.IExtensible
  {
    public SUpdateFightRankInfoMsg1438() {}
    
    /// <summary>
    /// Null unless set or read from the wire; a missing tag 1 leaves it null, so callers need to
    /// test it before use.
    /// </summary>
    private InvadeRankInfo _ownerInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ownerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public InvadeRankInfo ownerInfo
    {
      get { return _ownerInfo; }
      set { _ownerInfo = value; }
    }
    /// <summary>
    /// Getter-only lists that deserialization fills in place; each element is its own
    /// length-prefixed entry, and an empty list writes nothing, so absent and empty read back the
    /// same.
    /// </summary>
    private readonly global::System.Collections.Generic.List<InvadeRankInfo> _playerInfos = new global::System.Collections.Generic.List<InvadeRankInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"playerInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InvadeRankInfo> playerInfos
    {
      get { return _playerInfos; }
    }
  
    private readonly global::System.Collections.Generic.List<InvadeRankInfo> _unionInfos = new global::System.Collections.Generic.List<InvadeRankInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"unionInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InvadeRankInfo> unionInfos
    {
      get { return _unionInfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
