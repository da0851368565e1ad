/*
 * Wraps one optional TeamTargetInfo sub-message under tag 1; nothing is written for it while it is
 * null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdateTeamTargetInfoMsg418")]
  public partial class BUpdateTeamTargetInfoMsg418 : global::ProtoBuf.IExtensible
  {
    public BUpdateTeamTargetInfoMsg418() {}
    
    /// <summary>
    /// Null unless set or decoded. When present, it is written length-delimited: the key byte 0A,
    /// then its length, then its bytes.
    /// </summary>
    private TeamTargetInfo _targetInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TeamTargetInfo targetInfo
    {
      get { return _targetInfo; }
      set { _targetInfo = value; }
    }
    /// <summary>
    /// Stores unknown tags.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
