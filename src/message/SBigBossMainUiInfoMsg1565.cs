/*
 * Carries two lists and two optional single entries of the same nested contract type, plus one
 * required integer, all serialized by protobuf-net. The lists are getter-only over readonly
 * fields, so reading adds into them and they are never null. The single entries start null and
 * stay null when their tag is absent. Unknown tags go to the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBigBossMainUiInfoMsg1565")]
  public partial class SBigBossMainUiInfoMsg1565 : global::ProtoBuf.IExtensible
  {
    public SBigBossMainUiInfoMsg1565() {}
    
    /// <summary>
    /// Each element is written as a length-prefixed nested message under tag 1, and an empty list
    /// writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RoleBigBossFightInfo> _rinfo = new global::System.Collections.Generic.List<RoleBigBossFightInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoleBigBossFightInfo> rinfo
    {
      get { return _rinfo; }
    }
  
    /// <summary>
    /// Optional, so a null value is left out on write; code reading this must check for null before
    /// use.
    /// </summary>
    private RoleBigBossFightInfo _rinfo2 = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rinfo2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RoleBigBossFightInfo rinfo2
    {
      get { return _rinfo2; }
      set { _rinfo2 = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private readonly global::System.Collections.Generic.List<RoleBigBossFightInfo> _uinfo = new global::System.Collections.Generic.List<RoleBigBossFightInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"uinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoleBigBossFightInfo> uinfo
    {
      get { return _uinfo; }
    }
  
    private RoleBigBossFightInfo _uinfo2 = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"uinfo2", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
