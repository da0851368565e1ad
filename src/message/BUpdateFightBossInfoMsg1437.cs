/*
 * Wraps one optional InvadeBossInfo sub-message under tag 1; while bossInfo is null, nothing is
 * written for tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdateFightBossInfoMsg1437")]
  public partial class BUpdateFightBossInfoMsg1437 : global::ProtoBuf.IExtensible
  {
    public BUpdateFightBossInfoMsg1437() {}
    
    /// <summary>
    /// Remains null when tag 1 is absent from the input, so readers must test it before use.
    /// </summary>
    private InvadeBossInfo _bossInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bossInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public InvadeBossInfo bossInfo
    {
      get { return _bossInfo; }
      set { _bossInfo = value; }
    }
    /// <summary>
    /// Lazily stores unknown fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
