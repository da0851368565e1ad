/*
 * Carries one optional nested UnionSeasonRewardInfo under tag 1 and nothing else, so a message
 * with the field absent decodes to an instance whose only property is null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateUnionWarSeasonRewardMsg1381")]
  public partial class SUpdateUnionWarSeasonRewardMsg1381 : global::ProtoBuf.IExtensible
  {
    public SUpdateUnionWarSeasonRewardMsg1381() {}
    
    /// <summary>
    /// Starts as null and is skipped when null on write, so a reader must test for null before use.
    /// </summary>
    private UnionSeasonRewardInfo _rwardInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rwardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionSeasonRewardInfo rwardInfo
    {
      get { return _rwardInfo; }
      set { _rwardInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
