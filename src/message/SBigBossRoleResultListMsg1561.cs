/*
 * Carries three repeated lists and one optional single entry, all of the same nested contract
 * type, for protobuf-net. Tag 2 is a list here, while tag 4 is a single entry. The lists exist
 * from construction and are never null, and the optional entry stays null when its tag is absent.
 * Unknown tags are preserved in the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBigBossRoleResultListMsg1561")]
  public partial class SBigBossRoleResultListMsg1561 : global::ProtoBuf.IExtensible
  {
    public SBigBossRoleResultListMsg1561() {}
    
    private readonly global::System.Collections.Generic.List<RoleBigBossFightInfo> _rinfo = new global::System.Collections.Generic.List<RoleBigBossFightInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoleBigBossFightInfo> rinfo
    {
      get { return _rinfo; }
    }
  
    /// <summary>
    /// Readonly and getter-only, so callers fill the list with Add rather than assignment, and
    /// protobuf-net does the same when reading.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RoleBigBossFightInfo> _rinfo2 = new global::System.Collections.Generic.List<RoleBigBossFightInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rinfo2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoleBigBossFightInfo> rinfo2
    {
      get { return _rinfo2; }
    }
  
    private readonly global::System.Collections.Generic.List<RoleBigBossFightInfo> _uinfo = new global::System.Collections.Generic.List<RoleBigBossFightInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"uinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoleBigBossFightInfo> uinfo
    {
      get { return _uinfo; }
    }
  
    private RoleBigBossFightInfo _uinfo2 = null;
    /// <summary>
    /// Null means absent: the field is skipped on write and stays null when the tag is missing on
    /// read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"uinfo2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RoleBigBossFightInfo uinfo2
    {
      get { return _uinfo2; }
      set { _uinfo2 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
