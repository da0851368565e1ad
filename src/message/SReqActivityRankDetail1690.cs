/*
 * Combines an optional nested ActivityRankRewardData with a required bool for protobuf-net under
 * tags 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReqActivityRankDetail1690")]
  public partial class SReqActivityRankDetail1690 : global::ProtoBuf.IExtensible
  {
    public SReqActivityRankDetail1690() {}
    
    /// <summary>
    /// Null until set or read; a null value writes no tag 1, so detail can be null even when the
    /// message arrives intact.
    /// </summary>
    private ActivityRankRewardData _detail = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"detail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ActivityRankRewardData detail
    {
      get { return _detail; }
      set { _detail = value; }
    }
    private bool _exist;
    /// <summary>
    /// Required, so tag 2 is always present in the stream whatever its value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"exist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool exist
    {
      get { return _exist; }
      set { _exist = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
