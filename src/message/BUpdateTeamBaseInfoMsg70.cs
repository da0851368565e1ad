/*
 * Wraps one optional TeamBaseInfo sub-message under tag 1, written only when it is non-null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdateTeamBaseInfoMsg70")]
  public partial class BUpdateTeamBaseInfoMsg70 : global::ProtoBuf.IExtensible
  {
    public BUpdateTeamBaseInfoMsg70() {}
    
    /// <summary>
    /// Starts null and stays null when tag 1 is missing, so handlers must check it before reading
    /// team fields.
    /// </summary>
    private TeamBaseInfo _baseInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TeamBaseInfo baseInfo
    {
      get { return _baseInfo; }
      set { _baseInfo = value; }
    }
    /// <summary>
    /// Holds unknown fields lazily.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
