/*
 * Wraps a single repeated list of HieronBossInfo records.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBossList2222")]
  public partial class SBossList2222 : global::ProtoBuf.IExtensible
  {
    public SBossList2222() {}
    
    /// <summary>
    /// The list is created in the field initializer and exposed without a setter, so it is never
    /// null, and a message with no entries reads back as an empty list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<HieronBossInfo> _hieronBossInfo = new global::System.Collections.Generic.List<HieronBossInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"hieronBossInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<HieronBossInfo> hieronBossInfo
    {
      get { return _hieronBossInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
