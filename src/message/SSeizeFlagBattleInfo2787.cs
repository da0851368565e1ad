/*
 * Wraps one optional SeizeFlagBattleInfo message, info, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSeizeFlagBattleInfo2787")]
  public partial class SSeizeFlagBattleInfo2787 : global::ProtoBuf.IExtensible
  {
    public SSeizeFlagBattleInfo2787() {}
    
    /// <summary>
    /// Stays null when tag 1 is absent; when set, it is written as a length-delimited submessage
    /// keyed 0x0A.
    /// </summary>
    private SeizeFlagBattleInfo _info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SeizeFlagBattleInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
