/*
 * A protobuf-net contract pairing a repeated list of UnionSeasonRewardInfo entries (field 1) with
 * a required seasonId (field 2). The list is filled by appending, so entries keep wire order and
 * duplicates are kept.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendUnionWarSeasonInfoMsg1383")]
  public partial class SSendUnionWarSeasonInfoMsg1383 : global::ProtoBuf.IExtensible
  {
    public SSendUnionWarSeasonInfoMsg1383() {}
    
    private readonly global::System.Collections.Generic.List<UnionSeasonRewardInfo> _rwardInfo = new global::System.Collections.Generic.List<UnionSeasonRewardInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rwardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionSeasonRewardInfo> rwardInfo
    {
      get { return _rwardInfo; }
    }
  
    /// <summary>
    /// Required, so seasonId is always written, including the value 0.
    /// </summary>
    private int _seasonId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"seasonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int seasonId
    {
      get { return _seasonId; }
      set { _seasonId = value; }
    }
    /// <summary>
    /// Holds fields outside this contract that were read from the wire, created only when
    /// createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
